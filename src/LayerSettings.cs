/// <summary>
/// Layer numbers used by the scenes.
/// </summary>
public static class LayerSettings {
	public const int TERRAIN_LAYER = 8;

	public static int getTerrainLayerMask() {
		return 1 << TERRAIN_LAYER;
	}
}
