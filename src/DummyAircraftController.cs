/*
 * On wake, finds the scene object named ChaseCam and points its camera at this object's
 * FocusPoint.
 */
using UnityEngine;

public class DummyAircraftController : MonoBehaviour {

	public ChaseCam chaseCam;

	private void Awake() {
		chaseCam = GameObject.Find("ChaseCam").GetComponent<ChaseCam>();
		chaseCam.SetFocusPoint(GetComponent<FocusPoint>());
	}
}
