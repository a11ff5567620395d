/*
 * Parks the camera in front of the target at a fixed height, then circles the target about world
 * up every frame.
 */
using UnityEngine;

public class CamOrbit : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 2.0f;
	public float rate = 36.0f;
	private float currentheight;

	// Use this for initialization
	void Start () {
	 	transform.position = Vector3.forward * distance + target.position;
		var p=transform.position;
		// The height is an absolute world y, not an offset from the target.
		p.y=height;
		transform.position=p;
		transform.LookAt(target.position);
	}
	
	// Update is called once per frame
	void Update () {
		// The rate is in degrees per second, so 36 makes a full circle in 10 seconds.
		transform.RotateAround(target.position, Vector3.up, rate * Time.deltaTime);
	}
}
