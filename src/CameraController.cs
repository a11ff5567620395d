/*
 * Base for view systems sharing a GameObject with a ChaseCam; Start caches that ChaseCam, then
 * runs the InitializeCameraController hook.
 */
using UnityEngine;

public abstract class CameraController : MonoBehaviour {
    protected ChaseCam chaseCam;

    public abstract Vector3 GetTargetPosition();
    
    private void Start () {
        chaseCam = GetComponent<ChaseCam> ();
        InitializeCameraController ();
    }

    protected virtual void InitializeCameraController () {}
}
