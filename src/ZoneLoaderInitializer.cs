/*
 * Copies inspector values into ZoneLoader's static zone count, tile size and load and unload
 * distances during Awake.
 */
using UnityEngine;

public class ZoneLoaderInitializer : MonoBehaviour {
	public int nzones = 2;
	public float tileSize = 5000.0f;
	public float loadDistance = 2500.0f;
	public float unLoadDistance = 2500.0f;
	
	void Awake()
	{
		Debug.Log ("Initializing ZoneLoader");
		ZoneLoader.m_ZoneCount = nzones;
		ZoneLoader.m_GridSize = tileSize;
		ZoneLoader.m_LoadDistance = loadDistance;
		ZoneLoader.m_UnloadDistance = unLoadDistance;
	}
}
