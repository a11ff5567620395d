/*
 * Keeps loading signalled until a downward ray finds terrain below this object, then signals done,
 * spawns the aircraft and destroys itself.
 */
using UnityEngine;

public class TerrainPinger : MonoBehaviour {
	
	void Start()
	{
		GameController.Instance.SignalLoading (this);		
	}

	void Update()
	{
		RaycastHit info;
		if(Physics.Raycast(transform.position, Vector3.down, out info, 10000.0f, LayerSettings.getTerrainLayerMask()))
		{
			GameController.Instance.SignalLoadingDone (this);		
			(LevelController.Instance as FlightSimLevelController).InstantiateAircraft();
			Destroy(gameObject);
		}
	}
}
