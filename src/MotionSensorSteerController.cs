/*
 * Turns device tilt into the steering values, reading the accelerometer through a calibration
 * taken each time tilt is switched on. A touch that ends inside the StickView camera's pixel rect
 * toggles tilt and relabels tiltLabel. While tilt is off or the game is paused the values stay as
 * they are, but touches still toggle.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Steer controller for Android and iOS using motion based controls.
/// </summary>
public class MotionSensorSteerController :SteerController {
	
	private Matrix4x4 calibrationMatrix;
	public Rect camRect;
	private bool engaged=true;
	public UILabel tiltLabel;
	public UILabel tipLabel;
	
	/// <summary>
	/// The base Update runs this each frame while stickView is null. Because engaged starts true,
	/// the first call calibrates and shows the tip for five seconds.
	/// </summary>
	protected override void InitializeSteerController()
	{
		if(stickView!=null)
	   {	
		Camera c=stickView.GetComponent<Camera>();
		camRect=c.pixelRect;
		}

		SetEngaged(engaged);
		StartCoroutine( waitAndHide(tipLabel.gameObject,5.0f));
	}
	
	protected override void InputUpdate()
	{
		if(!paused){
		if(engaged){
		Vector3 a= FixAccelaration(Input.acceleration);
		elevator = Mathf.Lerp (elevator, a.y,Time.deltaTime* sensitivity);
		ailerons=Mathf.Lerp (ailerons,a.x,Time.deltaTime* sensitivity); 
		taxi=Mathf.Lerp (taxi,a.x,Time.deltaTime* sensitivity); 
		rudder=-taxi/5.0f;
		}}

		foreach(Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended){
				
				// The bounds are strict, so a touch ending exactly on the rect's edge does not
				// toggle.
				if(touch.position.x>camRect.xMin)
		        if(touch.position.x<camRect.xMax)
		        if(touch.position.y>camRect.yMin)
		        if(touch.position.y<camRect.yMax)
			       {
					engaged=!engaged;
					SetEngaged(engaged);
				}
			}
		}
	}


	private void SetEngaged(bool en)
	{
		if(en)
		{
			tiltLabel.text="TILT ON";
			CalibrateAccelerometer();
		}
		else
			tiltLabel.text="TILT OFF";
	}
	
	private void CalibrateAccelerometer()
	{
		Vector3 accelerationSnapshot = Input.acceleration;
		// The inverse of the rotation taking (0, 0, -1) to the current reading maps that reading
		// back to (0, 0, -1), so the pose held at calibration reads near zero on x and y and
		// steers neutral.
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		calibrationMatrix = matrix.inverse;
	}
	
	private Vector3 FixAccelaration(Vector3 acc)
	{
		return calibrationMatrix.MultiplyVector(acc);
	}

	IEnumerator waitAndHide(GameObject target,float t)
	{
		target.SetActive(true);
		yield return new WaitForSeconds(t);
		target.SetActive(false);
	}
	
}
