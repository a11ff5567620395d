/*
 * Sets this object's terrain basemap distance far out, keeping distant textures detailed.
 */
using UnityEngine;

public class IcarusTerrain : MonoBehaviour {
	void Start() {
		Terrain terrain = (Terrain)GetComponent(typeof(Terrain));
		terrain.basemapDistance = 100000.0f;
	}
}
