/*
 * Moves the camera toward a home position tied to a focus point and keeps it aimed at that point.
 * Update asks a child view system, TouchOrbit normally and CrashCamController after OnCrash, for a
 * new home position and stores it through the CamHomePosition setter, which lifts it clear of
 * terrain. FixedUpdate then eases the camera toward that position and turns it to face the focus
 * point.
 */
using UnityEngine;


public class ChaseCam : Entity {
    public FocusPoint focusPoint;
    public bool smoothRotation = true;
    public float terrainClearance = 1.0f;
    public bool allowFocusPointChange = true;
    
    /// <summary>
    /// Held in the focus point's local space when its localSpace flag is set, otherwise in world
    /// space.
    /// </summary>
    private Vector3 camHomePosition;
    private int terrainLayerMask;
    /// <summary>
    /// Set once by OnCrash; decides which child view system Update queries.
    /// </summary>
    private bool crashed = false;

    //Child view systems
    private TouchOrbit touchOrbit;
    private CrashCamController crashCamController;
    
    protected override void Initialize () {
        if (focusPoint) {
            camHomePosition = focusPoint.camHomePosition;
        }
        terrainLayerMask = LayerSettings.getTerrainLayerMask ();

        //Get child view systems
        touchOrbit = GetComponent<TouchOrbit> ();
        crashCamController = GetComponent<CrashCamController> ();
    }

    private void FixedUpdate () {
        if(focusPoint != null) {
            //LocalSpace Configuration
            Vector3 upVector;
            Vector3 homePosition;
            if(focusPoint.localSpace) {
                upVector = focusPoint.transform.up;
                homePosition = focusPoint.transform.TransformPoint(camHomePosition);
            }
            else {
                upVector = Vector3.up;
                homePosition = camHomePosition;
            }
            
            // The blend factor is deltaTime times damping; at 0.02 s and damping 20 it is 0.4, so
            // each step closes 40% of the gap, and factors of 1 or more snap straight there.
            transform.position = Vector3.Lerp (transform.position, homePosition, Time.deltaTime * focusPoint.translationalDamping);
            
            if (smoothRotation) {
                Quaternion targetRotation = Quaternion.LookRotation (focusPoint.transform.position - transform.position, upVector);
                transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * focusPoint.rotationalDamping);
            }
            else {
                transform.LookAt (focusPoint.transform, upVector);
            }
        }
    }
    
    private void Update () {
        if (!paused) {

            //Get target position from child view systems
            Vector3 newPosition;
            if (crashed) {
                newPosition = crashCamController.GetTargetPosition ();
            }
            else {
                newPosition = touchOrbit.GetTargetPosition ();
            }
            // Vector3.down is the child systems' signal for no change, so the stored home position
            // is kept.
            if (newPosition != Vector3.down) {
                CamHomePosition = newPosition;
            }
        }
    }

    public void SetFocusPoint (FocusPoint point) {
        //Point can only be changed when not crashed
        if (allowFocusPointChange) {
            focusPoint = point;
            camHomePosition = point.camHomePosition;
        }
    }

    public Vector3 CamHomePosition {
        get {
            return camHomePosition;
        }
        set {
            RaycastHit hit;
            Vector3 worldPos;
            if(focusPoint.localSpace) {
                // Local offsets are converted through the focus point's transform for the terrain
                // test.
                worldPos = focusPoint.transform.TransformPoint (value);
            }
            else {
                worldPos = value;
            }
            // A home position is kept only if no terrain lies within terrainClearance below it or
            // within 100 units above it; otherwise it becomes the hit point raised by
            // terrainClearance.
            if (!Physics.Raycast(worldPos, Vector3.down, out hit, terrainClearance, terrainLayerMask) &&
                !Physics.Raycast(worldPos, Vector3.up, out hit, 100.0f, terrainLayerMask)) { //Down then up
                camHomePosition = value;
            }
            else if(focusPoint.localSpace) {
                // The hit point is in world space, so it is converted back to local space first
                // and the clearance is added along the local y axis.
                camHomePosition = focusPoint.transform.InverseTransformPoint(hit.point) + new Vector3(0, terrainClearance, 0);
            }
            else {
                camHomePosition = hit.point + new Vector3(0, terrainClearance, 0);
            }
        }
    }

    private void OnDrawGizmos () {
        Gizmos.DrawWireSphere (transform.TransformPoint(camHomePosition), 1); 
    }

    public void OnCrash () {
        crashed = true;
        allowFocusPointChange = false;
    }

    public void SwitchSpace(bool local) {
        // The flag changes first, so the getter still returns the value in the old space while the
        // setter terrain-checks the converted value in the new one.
        focusPoint.localSpace = local;
        if (local) {
            CamHomePosition = focusPoint.transform.InverseTransformPoint (CamHomePosition);
        }
        else {
            CamHomePosition = focusPoint.transform.TransformPoint (CamHomePosition);
        }
    }
}
