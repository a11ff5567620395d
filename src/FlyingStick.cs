using UnityEngine;

/* Rotates the control stick to match steering inputs */
public class FlyingStick : AircraftUI
{
	public Renderer outlineRenderer;
    public float maxVertical = 45f;
    public float maxHorizontal = 45f;
    public float outlineStrength = 1f;

    /// <summary>
    /// Largest combined deflection angle. At 45 and 45 it is about 63.6 degrees.
    /// </summary>
    float maxAngleDev;
    Quaternion initialRotation;

    private void Start()
    {
        // Record the model's 'rest' position
        initialRotation = transform.localRotation;

        // Record distance to corner of full deflection
        maxAngleDev = Mathf.Sqrt(maxVertical * maxVertical + maxHorizontal * maxHorizontal);
    }

    private void Update()
    {
	    if( aircraftController != null ) 
		{
			// Control stick pos.
			AircraftSteerInputs input = aircraftController.SteerController.GetSteerControls();
			
			// Fold vertical and horizontal deflections into one set of angle/axis
			Quaternion deflectionQuaternion = Quaternion.Euler(input.elevators * maxVertical, 0f, -input.ailerons * maxHorizontal);

			// Apply the angle/axis transform
			transform.localRotation = initialRotation * deflectionQuaternion;

            // Set outline effect parameters
            float angle = 0f;
            Vector3 axis = Vector3.zero;
            deflectionQuaternion.ToAngleAxis(out angle, out axis);
			// Normalises the outline so that full diagonal deflection gives about outlineStrength.
			float outlineIntensity = ( outlineStrength * angle ) / maxAngleDev;
            // sharedMaterial changes the material asset, so every renderer that uses it picks up
            // the new value.
            outlineRenderer.sharedMaterial.SetFloat("_Intensity", outlineIntensity);
	    }
    }
}
