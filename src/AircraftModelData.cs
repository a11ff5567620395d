using UnityEngine;

/// <summary>
/// Holds display text, switching distance and prefab name; no behaviour.
/// </summary>
public class AircraftModelData : MonoBehaviour {
	public string header = "header";
	public string specs = "abcdefghijklmnopqrstuvwxyz";
	public float showDistance;     //camera distance from aircraft to switch to this uav
	public string aircraftPrefab;
}
