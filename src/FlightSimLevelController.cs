using UnityEngine;

/// <summary>
/// Spawns the level's aircraft at the spawn point and hands it the level's steering. Terrain
/// streams around the spawn point until the aircraft exists, then follows it.
/// </summary>
public class FlightSimLevelController : LevelController {
	public GameObject aircraftPrefab;
	public Transform spawnPoint;
	public SteerController steerController;

	void Start() {
		ZoneLoader.SetPosition(spawnPoint.position);
	}

	public void InstantiateAircraft() {
		GameObject aircraft = (GameObject)Instantiate(aircraftPrefab, spawnPoint.position, spawnPoint.rotation);
		aircraft.GetComponent<AircraftController>().SteerController = steerController;
		ZoneLoader.SetPlayerTransform(aircraft.transform);
	}
}
