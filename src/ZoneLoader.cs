/*
 * Streams a square world of terrain tiles around the player, one tile at a time, from asset
 * bundles that hold additive scenes. Each frame Update either starts unloading the first loaded
 * tile beyond the unload distance or starts loading the nearest unloaded, loadable cell within the
 * load distance, and it does nothing while either coroutine runs. World cells map onto an
 * m_ZoneCount by m_ZoneCount array of Zone slots by wrapping their coordinates, so the tile scenes
 * repeat across the world. No load starts before Start has fetched the shader bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZoneLoader : MonoBehaviour
{
	/// <summary>
	/// Both distances are compared as squares against GetSqrDistance, which measures to a cell's
	/// nearest edge, so with these defaults a tile loads once the player is within 2000 units and
	/// is dropped only beyond 2100.
	/// </summary>
	public static float m_LoadDistance = 2000.0f;
	public static float m_UnloadDistance = 2100.0f;
	/// <summary>
	/// Cell (x, y) covers x*m_GridSize to (x+1)*m_GridSize on world X and y*m_GridSize to
	/// (y+1)*m_GridSize on world Z.
	/// </summary>
	public static float m_GridSize = 2000.0f;
	/// <summary>
	/// Awake sizes the slot array from this, so it has to be set before that Awake runs.
	/// </summary>
	public static int m_ZoneCount = 6;
	
	/// <summary>
	/// Only the first load reports loading start and finish to the GameController; the flag clears
	/// when that load finishes.
	/// </summary>
	private bool firstZone=true;
	private bool shadersInitialized;
	private bool m_UseWWW = true;
	private int m_CacheVersion = 1;
	
	[System.Serializable]
	public class Zone
	{
		/// <summary>
		/// World cell the slot's tile stands at; since several cells wrap onto one slot, this tells
		/// which of them is loaded.
		/// </summary>
		public int					currentX;
		public int					currentY;
		public AssetBundle			m_ZoneBundle;
		public bool					m_Loaded;
		/// <summary>
		/// Cleared when a download fails, no bundle comes back or the scene root is missing, after
		/// which GetClosestZone never picks the slot again.
		/// </summary>
		public bool					m_IsLoadable = true;
		// A load can be initiate but raise an error when updating.
		public GameObject			m_Root; 
		public WWW					m_ZoneDownload;
		public Terrain				m_Terrain;
	}
	
	public static ZoneLoader	ms_Singleton;
	/// <summary>
	/// Returns the instance set by OnEnable or Awake, or creates a GameObject carrying a new one
	/// when none is set.
	/// </summary>
	public static ZoneLoader singleton
	{
		get
		{
			if (ms_Singleton == null)
			{
				GameObject	go = new GameObject("ZoneLoader", typeof(ZoneLoader));
				ms_Singleton = go.GetComponent(typeof(ZoneLoader)) as ZoneLoader;
			}
			
			return ms_Singleton;
		}
	}	
	
	private static WWW shaderBundle;
	private bool m_IsLoading;
	private bool m_IsUnloading;
	private bool m_UseWWWCaching;
	private Vector3	m_PlayerPosition;
	private	Transform	m_PlayerTransform;
	private Zone[,]	m_Zones;
	/// <summary>
	/// Maximum heightmap LOD given to each terrain as it loads; SetLOD changes it for later loads
	/// and loaded tiles alike.
	/// </summary>
	private static int terrainLOD = 0;
	
	/// <summary>
	/// Static, so it outlives this component; Awake unloads bundles left here by an earlier
	/// instance before clearing it.
	/// </summary>
	private static HashSet<Zone> loadedZones=new HashSet<Zone>();
	private static int m_ZonesUnloadedSinceLastAssetUnload = 0;
	private static string obbPath;


	
	
	
	/// <summary>
	/// Points at the AndroidAssetBundles folder inside the archive whose path Awake stores in
	/// obbPath.
	/// </summary>
	private static string GetBaseUrl()
	{
		return "jar:file://" + obbPath + "!/AndroidAssetBundles/";
	}
	
	
	/// <summary>
	/// Wraps x and y into 0..m_ZoneCount-1 as GetZone does, so with 6 zones cell (-1, 7) gives
	/// Map_5-1 for the default prefix.
	/// </summary>
	public static string GetPrefix(string prefix, string postfix, int x, int y)
	{
		int	zoneX = x % m_ZoneCount;
		int	zoneY = y % m_ZoneCount;
		
		if (zoneX < 0) zoneX += m_ZoneCount;
		if (zoneY < 0) zoneY += m_ZoneCount;
		
		return string.Format("{0}{1}-{2}{3}", prefix, zoneX, zoneY, postfix);
	}
	
	public static string GetPrefix(int x, int y)
	{
		return GetPrefix ("Map_", string.Empty, x, y);
	}
	
	/// <summary>
	/// Coroutine that fetches a cell's bundle, loads its scene, places the root at the cell and
	/// restitches terrain. m_IsLoading is held across the frames in between and cleared on each
	/// exit after it is set.
	/// </summary>
	IEnumerator LoadZone(int x, int y)
	{
		if (m_IsLoading)
		{
			Debug.LogError("Already loading zone");
			yield break;
		}
		if (firstZone) {
			GameController.Instance.SignalLoading (this);
		}
		Zone	zone = GetZone(x, y);
		
		// An unloadable slot leaves before m_IsLoading is set, so the flag is not left raised.
		if (!zone.m_IsLoadable) yield break;
		
		m_IsLoading = true;
		
		string	levelName = GetPrefix(x, y);
		
		//Let us suppose that we only deal with asset bundles when in the mobile device.
		if (m_UseWWWCaching || m_UseWWW)
		{
			string	fullUrl = GetBaseUrl() + levelName + ".unity3d";
			
			if (m_UseWWWCaching)
			{
				zone.m_ZoneDownload = WWW.LoadFromCacheOrDownload(fullUrl, m_CacheVersion);
			}	
			else
			{
				zone.m_ZoneDownload = new WWW(fullUrl);
			}
			
			// Suspends until the download completes; both branches below dispose of the WWW once
			// its error or bundle has been read.
			yield return zone.m_ZoneDownload;
		
			if (zone.m_ZoneDownload.error != null)
			{
				Debug.LogError(zone.m_ZoneDownload.error);
				zone.m_IsLoadable = false;
				m_IsLoading = false;
				zone.m_ZoneDownload.Dispose();
				zone.m_ZoneDownload = null;
				yield break;
			}
			
			// The bundle stays loaded while its scene is in use; UnloadZone unloads it only after
			// the tile's root is destroyed.
			zone.m_ZoneBundle = zone.m_ZoneDownload.assetBundle;
			zone.m_ZoneDownload.Dispose();
			zone.m_ZoneDownload = null;
			
			if (zone.m_ZoneBundle == null)
			{
				zone.m_IsLoadable = false;
				m_IsLoading = false;
				yield break;
			}
		}
		AsyncOperation	async = Application.LoadLevelAdditiveAsync(levelName);
		yield return async;
		
		// The leading slash limits Find to a root-level object named exactly like the scene.
		zone.m_Root = GameObject.Find("/" + levelName);
		
		if (zone.m_Root != null)
		{
			// A 2000 grid puts cell (2, 3) at X 4000, Z 6000.
			zone.m_Root.transform.position = new Vector3(x * m_GridSize, 0, y * m_GridSize);
			zone.currentX = x;
			zone.currentY = y;
			Transform	terrain = zone.m_Root.transform.Find("Terrain");
			
			if (terrain)
			{
				zone.m_Terrain = terrain.GetComponent(typeof(Terrain)) as Terrain;
				zone.m_Terrain.heightmapMaximumLOD = terrainLOD;
			}
			
			zone.m_Loaded = true;
			
			loadedZones.Add (zone);
		}
		else
		{
			Debug.LogError(levelName + " could not be found after loading level");
			zone.m_IsLoadable = false;
			zone.m_ZoneBundle.Unload(true);
			zone.m_ZoneBundle = null;
		}
		
		// Restitches the new tile and its neighbours, by world cell; a cell with no tile loaded at
		// it gives a null neighbour.
		for (int yi = y - 1; yi < y + 2; ++yi)
		{
			for (int xi = x - 1; xi < x + 2; ++xi)
			{
				Terrain curTerrain = GetLoadedTerrain(xi, yi);
				if (curTerrain != null)
				{
					Terrain left		= GetLoadedTerrain(xi - 1, yi);
					Terrain right		= GetLoadedTerrain(xi + 1, yi);
					Terrain top			= GetLoadedTerrain(xi, yi + 1);
					Terrain bottom		= GetLoadedTerrain(xi, yi - 1);
					// SetNeighbors takes left, top, right, bottom in that order, and top here is
					// the cell at y + 1, which is further along world Z.
					curTerrain.SetNeighbors(left, top, right, bottom);
				}
			}
		}
		m_IsLoading = false;
		// The first tile keeps loading signalled for one more second after it is placed.
		if (firstZone) {
			yield return new WaitForSeconds (1.0f);
			firstZone = false;
			GameController.Instance.SignalLoadingDone (this);
		}
	}
	
	/// <summary>
	/// Tears a tile down over two frames: the root is destroyed now and the bundle is unloaded
	/// after a yield.
	/// </summary>
	IEnumerator UnloadZone(int x, int y)
	{
		m_IsUnloading = true;
		Zone	zone = GetZone(x, y);
		
		zone.m_Loaded = false;
		
		if(zone.m_Root) Destroy(zone.m_Root);
		else
		{
			Debug.LogError("Root for zone has already been unloaded:" + GetPrefix(x, y));
		}
		
		zone.m_Terrain = null;
		zone.m_Root = null;
		
		// Waiting a frame lets the destroyed root go before its bundle's assets are unloaded.
		yield return 0;
		
		if (m_UseWWWCaching || m_UseWWW)
		{
			loadedZones.Remove (zone);
			zone.m_ZoneBundle.Unload(true);
			Destroy(zone.m_ZoneBundle);

			zone.m_ZoneBundle = null;
		}
		
		m_ZonesUnloadedSinceLastAssetUnload++;
		m_IsUnloading = false;
		// Frees assets that nothing references any more, including those of the destroyed tile.
		Resources.UnloadUnusedAssets();
	}
	
	void OnEnable()
	{
		ms_Singleton = this;
	}
	
	/// <summary>
	/// Gets called once, just before Enable()
	/// </summary>
	void Awake()
	{
		// Every bundle URL built by GetBaseUrl starts from this path.
		obbPath = GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath());
		
		// Bundles in the static set belong to zones of an earlier instance, whose slots the new
		// array below replaces.
		foreach(Zone zone in loadedZones)
		{
			zone.m_ZoneBundle.Unload(true);
		}				
		loadedZones.Clear();
		ms_Singleton = this;
		
		m_Zones = new Zone[m_ZoneCount,m_ZoneCount];
		
		for (int y = 0; y < m_ZoneCount; ++y)
		{
			for (int x = 0; x < m_ZoneCount; ++x)
			{
				m_Zones[x,y] = new Zone();
			}
		}
		
		if (m_UseWWWCaching)
		{
			Caching.Authorize("test","",1048576000,"");
			Caching.CleanCache();

		}
		ms_Singleton = this;
	}
	/// <summary>
	/// shaderBundle is static, so the download and LoadAll run for the first instance only; later
	/// instances go straight to setting shadersInitialized.
	/// </summary>
	IEnumerator Start()
	{
		if(shaderBundle == null)
		{
		shaderBundle = WWW.LoadFromCacheOrDownload (GetBaseUrl() + "shaderBundle.unity3d", m_CacheVersion);
		yield return shaderBundle;
		shaderBundle.assetBundle.LoadAll();
		}
		shadersInitialized = true;
	}
	
	/// <summary>
	/// Squared ground distance from position to the nearest point of cell (x, y), with world Z as
	/// the cell's y, and 0 inside the cell. With a 2000 grid, cell (1, 0) and position (4500, _,
	/// 2500) give dx 500, dy 500 and 500000.
	/// </summary>
	float GetSqrDistance(Vector3 position, int x, int y)
	{
		
		float xMin = x * m_GridSize;
		float xMax = (x + 1) * m_GridSize;
		float yMin = y * m_GridSize;
		float yMax = (y + 1) * m_GridSize;
		
		float	dx = 0.0f;
		float	dy = 0.0f;
		
		if (position.x < xMin)
		{
			dx = Mathf.Abs(xMin - position.x);
		}
		else if(position.x > xMax)
		{
			dx = Mathf.Abs(xMax - position.x);
		}
		
		if (position.z < yMin)
		{
			dy = Mathf.Abs(yMin - position.z);
		}
		else if(position.z > yMax)
		{
			dy = Mathf.Abs(yMax - position.z);
		}
		return dx * dx + dy * dy;
	}
	
	/// <summary>
	/// When a player transform is set, Update overwrites this value each frame, so it counts only
	/// without one.
	/// </summary>
	public static void SetPosition(Vector3 position)
	{
		singleton.m_PlayerPosition = position;
	}
	
	public static void SetPlayerTransform(Transform player)
	{
		singleton.m_PlayerTransform = player;
	}
	
	/// <summary>
	/// Scans the cells within floor(dist / m_GridSize) of the player's cell and picks the nearest
	/// by GetSqrDistance whose slot is neither loaded nor unloadable. A slot loaded for another
	/// cell that wraps onto it counts as loaded. valid stays false when no cell is strictly nearer
	/// than dist. With ZoneLoaderInitializer's defaults, 2500 / 5000 floors to 0, so only the
	/// player's own cell is checked.
	/// </summary>
	void GetClosestZone(Vector3 position, float dist, out int closestX, out int closestY, out bool valid)
	{
		closestX = 0;
		closestY = 0;
		
		valid = false;
		
		float	lowest = dist*dist;
		
		int	maxExtents = Mathf.FloorToInt(dist / m_GridSize);
		int curX 		 = Mathf.FloorToInt(position.x / m_GridSize);
		int curY 		 = Mathf.FloorToInt(position.z / m_GridSize);
		
		for (int y = curY - maxExtents; y <= curY + maxExtents; ++y)
		{
			for (int x = curX - maxExtents; x <= curX + maxExtents; ++x)
			{
				Zone	zone = GetZone(x, y);
				
				if (!zone.m_Loaded && zone.m_IsLoadable)
				{
					float sqrDis = GetSqrDistance(position, x, y);
					
					if (sqrDis < lowest)
					{
						lowest = sqrDis;
						closestX = x;
						closestY = y;
						valid = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each frame at most one coroutine starts: an unload returns at once, and a load is looked for
	/// only when nothing needs unloading.
	/// </summary>
	void Update()
	{
		if (m_PlayerTransform ){
			m_PlayerPosition = m_PlayerTransform.position;
			}
		if (m_IsLoading || m_IsUnloading )  {
			return;
			}	
		
		foreach( Zone zone in loadedZones){
		
		   if (zone.m_Loaded)
		    {
		       float d = GetSqrDistance(m_PlayerPosition,zone.currentX,zone.currentY);
		
			   if (d > m_UnloadDistance * m_UnloadDistance)
				 {
					StartCoroutine(UnloadZone(zone.currentX, zone.currentY));
					return;
					}
				}
            }
	
			
		
		int	closestX, closestY;
		bool	valid;
		GetClosestZone(m_PlayerPosition, m_LoadDistance, out closestX, out closestY, out valid);
		// Loads wait until Start has finished with the shader bundle.
		if (valid && shadersInitialized)
		{
			StartCoroutine(LoadZone(closestX, closestY));
		}

		
	}
	
	Terrain GetLoadedTerrain(int x, int y)
	{
		Zone	zone = GetZone(x, y);
		
		// A slot answers only for the world cell its tile stands at.
		if (zone.m_Loaded && zone.currentX == x && zone.currentY == y) 
			return zone.m_Terrain;
		
		return null;
	}
	
	/// <summary>
	/// With 6 zones, x = -1 gives -1 % 6 = -1, corrected to 5, so cells -1 and 5 share a slot.
	/// </summary>
	Zone GetZone(int x, int y)
	{
		
		//Provide circular coordinates
		int cx = x % m_ZoneCount;
		int cy = y % m_ZoneCount;
		
		if (cx < 0) cx += m_ZoneCount;
		if (cy < 0) cy += m_ZoneCount;
		
		return m_Zones[cx, cy];
	}
	
	/// <summary>
	/// Stores the LOD for later loads and applies it to tiles already in loadedZones.
	/// </summary>
	public static void SetLOD(int lod)
	{
		terrainLOD = lod;
		
		foreach (Zone zone in loadedZones)
		{
			// A zone being unloaded, or one without a terrain child, has no terrain.
			if (zone.m_Terrain)
				zone.m_Terrain.heightmapMaximumLOD = terrainLOD;
		}
	}
}
