/*
 * Per-target camera settings read by ChaseCam and TouchOrbit: home offset, orbit permission,
 * damping rates, space and orbit distance range.
 */
using UnityEngine;

public class FocusPoint : MonoBehaviour {
    public Vector3 camHomePosition;
    public bool canOrbit = false;
    public float translationalDamping = 20.0f;
    public float rotationalDamping = 10.0f;
    public bool localSpace = true;
    
    public float minCamDistance = 10.0f;
    public float maxCamDistance = 50.0f;
}
