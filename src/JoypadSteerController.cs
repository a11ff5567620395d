/*
 * Drives the inherited flight inputs from an on-screen Joystick, easing each toward the stick
 * position, and switches the stick off while paused.
 */
using UnityEngine;

public class JoypadSteerController:SteerController {
	public Joystick joystick;         //反映坐标组件
	Rect camRect;                    //操作UI摄像头的显示区域
	
	protected override void InitializeSteerController () {
		//获取该组件附属的joystick组件
		joystick = GetComponent<Joystick>();
		//对摄像机的反映区域
		if (stickView != null) {
			camRect = stickView.GetComponent<Camera>().pixelRect;
			joystick.SetDefaultRect(camRect);
		}

	}
	
	protected override void InputUpdate () {
		if (paused) return;
		// When accumulative is set, inputs keep their last values unless the stick reports a tap.
		if (!accumulative || joystick.tapCount > 0) {                  //不持续 或者 点击计数>0
			elevator = Mathf.Lerp(elevator, joystick.position.y, Time.deltaTime * sensitivity);
			ailerons = Mathf.Lerp(ailerons, joystick.position.x, Time.deltaTime * sensitivity);
			taxi = Mathf.Lerp(taxi, joystick.position.x, Time.deltaTime * sensitivity);
			// Rudder is the smoothed taxi, reversed and scaled by one fifth, so a taxi of 0.5
			// gives -0.1.
			rudder = -taxi/5;
		}
	}
	
	protected override void Pause () {
		joystick.enabled = false;
	}
	
	protected override void Resume () {
		joystick.enabled = true;
	}
}
