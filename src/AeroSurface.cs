/*
 * Deflects a control-surface transform about one local axis by a normalized amount, always
 * measured from the rotation it had at Start, so repeated calls replace rather than add up.
 */
using UnityEngine;

public class AeroSurface : MonoBehaviour {
    public float maxDegOffset = 30.0f;
    public AeroSurfaceRotationAxis axis = AeroSurfaceRotationAxis.y;
    public bool inverse;

    private Quaternion initialRotation;

    private void Start () {
        initialRotation = transform.localRotation;
    }

    public void setPosition (float n) {
        Vector3 rotation;
        // With maxDegOffset 30, n = 0.5 gives 15 degrees and n = -1 gives -30; n is not clamped,
        // so 2 gives 60.
        float angle = maxDegOffset * n;
        if (inverse) {
            angle = -angle;
        }
        if (axis == AeroSurfaceRotationAxis.x) {
            rotation = new Vector3 (angle, 0, 0);
        }
        else if (axis == AeroSurfaceRotationAxis.y) {
            rotation = new Vector3 (0, angle, 0);
        }
        else {
            rotation = new Vector3 (0, 0, angle);
        }
        Quaternion targetRotation = Quaternion.Euler (rotation);
        transform.localRotation = initialRotation * targetRotation;
    }
}
