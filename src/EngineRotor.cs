/*
 * Spins a propeller model at a rate taken from one piston engine's propeller RPM, swapping between
 * a solid and a blurred model. Initialize looks the engine up by engineNumber through the shared
 * aircraft core. Each frame Update turns that rate into an angle about the chosen local axis and
 * multiplies it onto the local rotation of whichever model is shown, so the turn accumulates.
 */
using UnityEngine;

public class EngineRotor : SystemEffects {
    public int engineNumber;
    public EngineRotorRotationAxis axis = EngineRotorRotationAxis.y;
    public float multiplier = 1.0f;
    public bool inverse;
    public GameObject rotor;
    public GameObject rotorMesh;
    public GameObject blurredRotor;
    public GameObject blurredRotorMesh;

    private PistonEngine engine;
    private GameObject target;

    public override void Initialize() {
        engine = (PistonEngine) aircraft.propulsion.GetEngine(engineNumber);
    }

    private void Update () {
        // Both the solid and the blurred rotor must be assigned; otherwise nothing turns.
        if (rotor != null && blurredRotor != null) {
            // The degrees are RPM times 6 (360 degrees a turn, 60 s a minute) times deltaTime. At
            // 2400 RPM and 0.02 s that gives 288.
            float degToRotate = engine.PropellerRPM * 6 * Time.deltaTime;
            // Below 50 degrees a frame the solid blades turn by the full angle; at 300 RPM and
            // 0.02 s that is 36 degrees.
            if (degToRotate < 50) {
                ShowPropeller ();
            }
            else {
                ShowBlurredPropeller ();
                // Above it the blurred model turns by the sine of angle/60 in radians, always
                // between -1 and 1 degree; 288 gives sin(4.8), about -1.
                degToRotate = Mathf.Sin (degToRotate / 60);
            }

            if (inverse) {
                degToRotate = -degToRotate;
            }
            Vector3 rotation;
            if (axis == EngineRotorRotationAxis.x) {
                rotation = new Vector3 (degToRotate, 0, 0);
            }
            else if (axis == EngineRotorRotationAxis.y) {
                rotation = new Vector3 (0, degToRotate, 0);
            }
            else {
                rotation = new Vector3 (0, 0, degToRotate);
            }

            Quaternion degRotation = Quaternion.Euler (rotation);
            target.transform.localRotation = target.transform.localRotation * degRotation;
        }
    }

    /// <summary>
    /// Each show method activates one model set, deactivates the other, skips unassigned objects,
    /// and records which rotor Update turns.
    /// </summary>
    private void ShowPropeller () {
        if (rotor != null) {
            rotor.SetActive (true);
        }
        if (rotorMesh != null) {
            rotorMesh.SetActive (true);
        }
        if (blurredRotor != null) {
            blurredRotor.SetActive (false);
        }
        if (blurredRotorMesh != null) {
            blurredRotorMesh.SetActive (false);
        }
        target = rotor;
    }

    private void ShowBlurredPropeller () {
        if (rotor != null) {
            rotor.SetActive (false);
        }
        if (rotorMesh != null) {
            rotorMesh.SetActive (false);
        }
        if (blurredRotor != null) {
            blurredRotor.SetActive (true);
        }
        if (blurredRotorMesh != null) {
            blurredRotorMesh.SetActive (true);
        }
        target = blurredRotor;
    }
}
