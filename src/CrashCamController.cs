using UnityEngine;

/// <summary>
/// After a crash, keeps the camera no farther than crashViewDistance from the focus point. Closer
/// than that, it leaves the camera where it is.
/// </summary>
public class CrashCamController : CameraController {
    public float crashViewDistance = 10.0f;

    private bool crashed = false;

    public override Vector3 GetTargetPosition() {
        Vector3 delta = chaseCam.focusPoint.transform.position - chaseCam.transform.position;
        //Crash view
        if (crashed && delta.magnitude > crashViewDistance) {
            // A point on the line from the focus point toward the camera, crashViewDistance away.
            // With a 25 m gap and a distance of 10, the camera is pulled 15 m in.
            Vector3 targetPosition = chaseCam.focusPoint.transform.position - delta.normalized * crashViewDistance;
            return targetPosition;
        }
        return Vector3.down; //Useless vector, meaning no need for camera change
    }

    /// <summary>
    /// Orbit is disabled so touch input cannot move the camera, and the view switches to world
    /// space so the crash view does not follow the wreck's rotation.
    /// </summary>
    public void OnCrash () {
        crashed = true;
        //Disable orbit and set world space
        chaseCam.focusPoint.canOrbit = false;
        chaseCam.SwitchSpace (false);
    }
}
