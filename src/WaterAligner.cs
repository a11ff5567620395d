/*
 * Each frame moves the water plane to this object's x and z while keeping the plane's own height.
 */
using UnityEngine;

public class WaterAligner : MonoBehaviour {
    public Transform waterPlane;

	void Update () {
        Vector3 newPosition = transform.position;
        newPosition.y = waterPlane.position.y;
        waterPlane.position = newPosition;
	}
}
