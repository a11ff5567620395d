/*
 * Eases the steering values toward the Vertical and Horizontal input axes each frame, at a rate
 * scaled by sensitivity, and leaves them unchanged while paused.
 */
using UnityEngine;

/// <summary>
/// Controller for PC. Uses keyboard steering.
/// </summary>
public class KeyboardSteerController :SteerController {
	protected override void InitializeSteerController()
	{

	}

	protected override void InputUpdate()
	{
		if(!paused){
		elevator = Mathf.Lerp (elevator, Input.GetAxis("Vertical"),Time.deltaTime* sensitivity);
		ailerons=Mathf.Lerp (ailerons,Input.GetAxis("Horizontal"),Time.deltaTime* sensitivity); 
		taxi=Mathf.Lerp (taxi,Input.GetAxis("Horizontal"),Time.deltaTime* sensitivity); 
		// Rudder follows taxi at a fifth of its size and reversed, so taxi 0.5 gives rudder -0.1.
		rudder=-taxi/5.0f;
		}

	}

	protected override void Pause()
	{

	}

	protected override void Resume()
	{

	}


}
