// The start's part of Unity: builds in code what the game's scenes and prefabs would hold.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// One aircraft of the table: its core classes and counts, its controller and its model name.
/// </summary>
public class AircraftSpec {
	/// <summary>
	/// Matches the aircraft word given on the command line.
	/// </summary>
	public string name;
	/// <summary>
	/// A component type added to the aircraft prefab; it must derive from AircraftController, since
	/// AircraftPrefab casts it.
	/// </summary>
	public Type controller;
	/// <summary>
	/// Class names passed on to AircraftCore as strings.
	/// </summary>
	public string fcsClass;
	public string propulsionClass;
	public Propulsion.EngineType engineType;
	/// <summary>
	/// Sets how many engine objects and piston RPM gauges are built; fuelTankCount sets how many
	/// fuel gauges.
	/// </summary>
	public int engineCount;
	public int fuelTankCount;
	/// <summary>
	/// Height in metres by which the spawn point is raised above the ground plane.
	/// </summary>
	public float gearHeight;

	public AircraftSpec(string name, Type controller, string fcsClass, string propulsionClass, Propulsion.EngineType engineType, int engineCount, int fuelTankCount, float gearHeightFt) {
		this.name = name;
		this.controller = controller;
		this.fcsClass = fcsClass;
		this.propulsionClass = propulsionClass;
		this.engineType = engineType;
		this.engineCount = engineCount;
		this.fuelTankCount = fuelTankCount;
		// Feet to metres: 4.5 ft / 3.28084 gives about 1.37.
		gearHeight = gearHeightFt / 3.28084f;
	}
}

/// <summary>
/// Holds the aircraft table and the code that builds each level; Setup registers the builders with
/// Host under the level names that Program loads.
/// </summary>
public static class Scenes {
	public const string STARTUP = "Startup";
	public const string MENU = "MainMenuScene";
	public const string FLIGHT = "FlightScene";
	/// <summary>
	/// Zones form a 4 by 4 grid of 16 tiles, each TILE_SIZE units square; the same values feed the
	/// zone loader, the tile levels and the expansion file.
	/// </summary>
	public const int ZONE_COUNT = 4;
	public const float TILE_SIZE = 2000f;

	/// <summary>
	/// Gear heights are given in feet; the constructor converts them.
	/// </summary>
	public static readonly AircraftSpec[] aircraft = {
		new AircraftSpec("c172", typeof(C172Controller), "FCS", "PistonClassPropulsion", Propulsion.EngineType.PistonEngine, 1, 2, 4.5f),
		new AircraftSpec("c310", typeof(C310Controller), "FCS", "PistonClassPropulsion", Propulsion.EngineType.PistonEngine, 2, 2, 4.5f),
		new AircraftSpec("f16", typeof(F16Controller), "F16FCS", "TurbineClassPropulsion", Propulsion.EngineType.TurbineEngine, 1, 1, 5f),
		new AircraftSpec("c130", typeof(C130Controller), "FCS", "TurbineClassPropulsion", Propulsion.EngineType.TurboPropEngine, 4, 4, 6f),
		new AircraftSpec("a320", typeof(A320Controller), "FCS", "TurbineClassPropulsion", Propulsion.EngineType.TurbineEngine, 2, 3, 7f),
	};

	/// <summary>
	/// Centre of the first tile, (1000, 0, 1000).
	/// </summary>
	public static readonly Vector3 spawnPosition = new Vector3(TILE_SIZE / 2, 0, TILE_SIZE / 2);

	/// <summary>
	/// Exact, case-sensitive match on the name; null for an unknown or null name.
	/// </summary>
	public static AircraftSpec Find(string name) {
		return Array.Find(aircraft, a => a.name == name);
	}

	/// <summary>
	/// Sets what the device would give the game: platform, package path, screen, expansion folder
	/// with its placeholder bundles; registers every level.
	/// </summary>
	public static void Setup(string aircraftName, string input) {
		// Climbs from the executable's folder until it reaches one holding an assets folder, which
		// becomes the data path; TrimEnd drops the trailing slash so GetDirectoryName yields the
		// parent instead of the same folder.
		string root = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "assets"))) {
			root = Path.GetDirectoryName(root.TrimEnd('/'));
		}
		// Android platform and a 1280 by 720 screen, as the game's scripts would see on a device.
		Host.SetPlatform(RuntimePlatform.Android);
		Host.SetDataPath(root);
		Host.SetScreen(1280, 720);
		// An expansion folder already named in the environment is kept; only when none is named is
		// a generated one used.
		if (Environment.GetEnvironmentVariable("EXPANSION_FILE_PATH") == null) {
			Environment.SetEnvironmentVariable("EXPANSION_FILE_PATH", MakeExpansion());
		}
		Host.RegisterLevel(STARTUP, StartupLevel);
		Host.RegisterLevel(MENU, MenuLevel);
		AircraftSpec spec = Find(aircraftName);
		if (spec != null) {
			// Registered only for a known aircraft; the closure keeps the spec and the input
			// choice for whenever the level is loaded.
			Host.RegisterLevel(FLIGHT, () => FlightLevel(spec, input));
		}
		for (int x = 0; x < ZONE_COUNT; x++) {
			for (int y = 0; y < ZONE_COUNT; y++) {
				// Declared inside the loop so each closure keeps its own prefix rather than the
				// loop's final values.
				string tile = ZoneLoader.GetPrefix(x, y);
				Host.RegisterLevel(tile, () => TileLevel(tile));
			}
		}
	}

	/// <summary>
	/// The expansion file: a zip holding a blank bundle for the shaders and for each zone tile.
	/// </summary>
	static string MakeExpansion() {
		// The process id makes the folder unique to each run, so hosts running side by side don't
		// share a file.
		string folder = Path.Combine(Path.GetTempPath(), "flighthost-obb-" + System.Diagnostics.Process.GetCurrentProcess().Id);
		Directory.CreateDirectory(folder);
		string obb = Path.Combine(folder, "main.1.flightsim.obb");
		// ZipFile.Open in Create mode refuses an existing file, so any leftover file with this
		// name is removed first; File.Delete does nothing when the file is absent.
		File.Delete(obb);
		using (ZipArchive zip = ZipFile.Open(obb, ZipArchiveMode.Create)) {
			// Seventeen empty entries: the shader bundle plus one per tile, named with the same
			// prefix the tile levels use.
			zip.CreateEntry("AndroidAssetBundles/shaderBundle.unity3d");
			for (int x = 0; x < ZONE_COUNT; x++) {
				for (int y = 0; y < ZONE_COUNT; y++) {
					zip.CreateEntry("AndroidAssetBundles/" + ZoneLoader.GetPrefix(x, y) + ".unity3d");
				}
			}
		}
		return folder;
	}

	/// <summary>
	/// Parents first, then zeroes the local pose, so the child sits exactly on its parent wherever
	/// the parent is.
	/// </summary>
	static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static T Child<T>(GameObject parent, string name) where T : Component {
		return Child(parent, name).AddComponent<T>();
	}

	static AudioClip Clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static Material Blank() {
		return new Material();
	}

	/// <summary>
	/// A tile level: a Tile-tagged root named after its prefix, holding one tile-sized terrain on
	/// the terrain layer, which getTerrainLayerMask selects as 1 &lt;&lt; 8 = 256.
	/// </summary>
	static void TileLevel(string name) {
		GameObject root = new GameObject(name);
		root.tag = "Tile";
		GameObject terrain = Child(root, "Terrain");
		terrain.layer = LayerSettings.TERRAIN_LAYER;
		Terrain t = terrain.AddComponent<Terrain>();
		t.terrainData = new TerrainData();
		t.terrainData.size = new Vector3(TILE_SIZE, 100, TILE_SIZE);
		terrain.AddComponent<IcarusTerrain>();
	}

	/// <summary>
	/// The startup screen starts with its three buttons hidden; Status reads the message label's
	/// text.
	/// </summary>
	static void StartupLevel() {
		GameObject checksObject = new GameObject("StartupChecks");
		StartupChecks checks = checksObject.AddComponent<StartupChecks>();
		checks.messageLabel = Child<UILabel>(checksObject, "Message");
		checks.downloadButton = Child(checksObject, "DownloadButton");
		checks.laterButton = Child(checksObject, "LaterButton");
		checks.quitButton = Child(checksObject, "QuitButton");
		checks.downloadButton.SetActive(false);
		checks.laterButton.SetActive(false);
		checks.quitButton.SetActive(false);
	}

	/// <summary>
	/// Tagged MainCamera so Camera.main resolves to it.
	/// </summary>
	static GameObject ChaseCamera(Vector3 position) {
		GameObject cam = new GameObject("ChaseCam");
		cam.tag = "MainCamera";
		cam.transform.position = position;
		cam.AddComponent<Camera>();
		cam.AddComponent<TouchOrbit>();
		return cam;
	}

	/// <summary>
	/// The menu: a chase camera, a display aircraft set up as the c172, an orbit camera aimed at
	/// it, the quality and input option lists and the saved sensitivity slider.
	/// </summary>
	static void MenuLevel() {
		// Same point as the display aircraft's camera home, so the camera starts there.
		ChaseCamera(new Vector3(0, 3, -12));
		GameObject display = new GameObject("DisplayAircraft");
		FocusPoint focus = display.AddComponent<FocusPoint>();
		focus.camHomePosition = new Vector3(0, 3, -12);
		focus.canOrbit = true;
		AircraftModelData data = display.AddComponent<AircraftModelData>();
		data.header = "C172";
		data.aircraftPrefab = "c172";
		display.AddComponent<DummyAircraftController>();
		GameObject orbit = new GameObject("MenuCamera");
		orbit.AddComponent<Camera>();
		orbit.AddComponent<CamOrbit>().target = display.transform;
		OptionList("QualityOptions", "QUALITY");
		OptionList("InputOptions", "INPUT");
		new GameObject("SensitivitySlider").AddComponent<DUISavedSlider>().keyName = "sensitivity";
	}

	static void OptionList(string name, string functionName) {
		GameObject list = new GameObject(name);
		list.AddComponent<UIPopupList>();
		list.AddComponent<UIFetchSelectionOptions>().functionName = functionName;
	}

	/// <summary>
	/// Builds the flight level in order: loading controller, zone loader, spawn point, chase camera
	/// with its effects, the level controller with its prefabs and steering, then the spring
	/// slider.
	/// </summary>
	static void FlightLevel(AircraftSpec spec, string input) {
		GameObject game = new GameObject("GameController");
		game.AddComponent<GameController>().loadingScreen = Child(game, "LoadingScreen");

		GameObject zones = new GameObject("ZoneLoader");
		ZoneLoaderInitializer init = zones.AddComponent<ZoneLoaderInitializer>();
		init.nzones = ZONE_COUNT;
		init.tileSize = TILE_SIZE;
		// The unload distance, 2100, is 5 percent beyond the load distance of 2000.
		init.loadDistance = TILE_SIZE;
		init.unLoadDistance = TILE_SIZE * 1.05f;
		zones.AddComponent<ZoneLoader>();

		GameObject spawn = new GameObject("SpawnPoint");
		// Raised by the gear height above y = 0, so a c172 spawns at about (1000, 1.37, 1000).
		spawn.transform.position = spawnPosition + new Vector3(0, spec.gearHeight, 0);
		spawn.AddComponent<TerrainPinger>();

		// The offset (0, 4, -15) matches the ChaseView focus point's camera home.
		GameObject cam = ChaseCamera(spawn.transform.position + new Vector3(0, 4, -15));
		cam.AddComponent<CrashCamController>();
		GameObject water = new GameObject("Water");
		water.transform.position = new Vector3(0, -1, 0);
		cam.AddComponent<WaterAligner>().waterPlane = water.transform;
		// The cloud prefab is tagged so Status can count the clouds CloudMachine shows; the
		// machine targets the chase camera.
		GameObject cloud = Host.CreatePrefab("Cloud");
		cloud.tag = "Cloud";
		cloud.AddComponent<CloudRenderer>().cloudMaterial = Blank();
		CloudMachine clouds = cam.AddComponent<CloudMachine>();
		clouds.cloudPrefab = cloud;
		clouds.target = cam.transform;
		clouds.numClouds = 60;
		clouds.cloudTypeName = CloudType.CloudTypeName.CUMULUS;

		GameObject stickView = new GameObject("StickView");
		stickView.AddComponent<Camera>().pixelRect = new Rect(0, 0, 300, 300);

		FlightSimLevelController level = new GameObject("LevelController").AddComponent<FlightSimLevelController>();
		level.spawnPoint = spawn.transform;
		// The cockpit prefab is built first because AircraftPrefab hands it to the controller as
		// its interface prefab.
		level.aircraftPrefab = AircraftPrefab(spec, CockpitPrefab(spec));
		level.steerController = SteerController(input);

		GameObject slider = new GameObject("SpringSlider");
		slider.AddComponent<UISlider>().thumb = Child(slider, "Thumb").transform;
		slider.AddComponent<UISliderLerpToHome>();
	}

	/// <summary>
	/// Any input word other than joypad or tilt, including the keyboard default, gives keyboard
	/// steering.
	/// </summary>
	static SteerController SteerController(string input) {
		GameObject steer = new GameObject("SteerController");
		if (input == "joypad") {
			// The joypad gets a 64 by 64 texture drawn in a 300 by 300 inset, the same size as the
			// StickView camera's rect.
			steer.tag = "joystick";
			GUITexture texture = steer.AddComponent<GUITexture>();
			texture.texture = new Texture2D(64, 64);
			texture.pixelInset = new Rect(0, 0, 300, 300);
			steer.AddComponent<Joystick>();
			return steer.AddComponent<JoypadSteerController>();
		}
		if (input == "tilt") {
			MotionSensorSteerController tilt = steer.AddComponent<MotionSensorSteerController>();
			tilt.tiltLabel = Child<UILabel>(steer, "TiltLabel");
			tilt.tipLabel = Child<UILabel>(steer, "TipLabel");
			return tilt;
		}
		return steer.AddComponent<KeyboardSteerController>();
	}

	/// <summary>
	/// Each gauge gets a Needle child and turns clockwise; the range and angle pair up per gauge,
	/// e.g. the heading gauge pairs 2π with 360 degrees.
	/// </summary>
	static T Gauge<T>(GameObject ui, string name, float max, float angle) where T : Gauge {
		T gauge = Child<T>(ui, name);
		gauge.needle = Child(gauge.gameObject, "Needle").transform;
		gauge.rangeMaximum = max;
		gauge.maxAngle = angle;
		gauge.clockwise = true;
		return gauge;
	}

	/// <summary>
	/// The cockpit interface prefab: gauges, gear bar, flying stick and attitude ball.
	/// </summary>
	public static GameObject CockpitPrefab(AircraftSpec spec) {
		GameObject ui = Host.CreatePrefab("CockpitUI");
		Gauge<Altimeter>(ui, "Altimeter", 100, 360);
		Gauge<AirspeedIndicator>(ui, "AirspeedIndicator", 400, 320);
		Gauge<HeadingIndicator>(ui, "HeadingIndicator", 2 * Mathf.PI, 360);
		// RPM gauges exist only for piston aircraft, one per engine numbered from 0; fuel gauges
		// are one per tank, so a c310 gets RPMGauge0, RPMGauge1, FuelGauge0 and FuelGauge1.
		if (spec.engineType == Propulsion.EngineType.PistonEngine) {
			for (int i = 0; i < spec.engineCount; i++) {
				Gauge<RPMGauge>(ui, "RPMGauge" + i, 3000, 300).engineNumber = i;
			}
		}
		for (int i = 0; i < spec.fuelTankCount; i++) {
			Gauge<FuelGauge>(ui, "FuelGauge" + i, 400, 270).tankNumber = i;
		}
		GameObject gearBar = Child(ui, "GearBar");
		// The indicator and its slider share one object; Status reads this slider's value.
		gearBar.AddComponent<GearProgressIndicator>().gearProgressBar = gearBar.AddComponent<UISlider>();
		FlyingStick stick = Child<FlyingStick>(ui, "FlyingStick");
		// This outline's material is the one whose _Intensity Status prints.
		MeshRenderer outline = Child<MeshRenderer>(stick.gameObject, "Outline");
		outline.sharedMaterial = Blank();
		stick.outlineRenderer = outline;
		Child<FollowRotation>(ui, "AttitudeBall");
		return ui;
	}

	static FocusPoint FocusPoint(GameObject aircraft, string name, Vector3 camHome, bool canOrbit) {
		FocusPoint focus = Child<FocusPoint>(aircraft, name);
		focus.camHomePosition = camHome;
		focus.canOrbit = canOrbit;
		return focus;
	}

	/// <summary>
	/// Each group holds a single surface on the given hinge axis.
	/// </summary>
	static AeroSurface[] Surfaces(GameObject parent, string name, AeroSurfaceRotationAxis axis) {
		AeroSurface surface = Child<AeroSurface>(parent, name);
		surface.axis = axis;
		return new AeroSurface[] { surface };
	}

	/// <summary>
	/// The aircraft prefab: flight model core, controller, focus points, effects and rigidbody.
	/// </summary>
	public static GameObject AircraftPrefab(AircraftSpec spec, GameObject ui) {
		// Kinematic, so Unity's physics doesn't move it by forces or gravity.
		GameObject go = Host.CreatePrefab("Aircraft");
		go.AddComponent<Rigidbody>().isKinematic = true;
		AircraftCore core = go.AddComponent<AircraftCore>();
		core.fcsClass = spec.fcsClass;
		core.propulsionClass = spec.propulsionClass;
		core.gearClass = "LandingGear";
		core.engineType = spec.engineType;
		core.engineCount = spec.engineCount;
		core.fuelTankCount = spec.fuelTankCount;

		// AddComponent by Type returns Component, hence the cast.
		AircraftController controller = (AircraftController)go.AddComponent(spec.controller);
		controller.aircraftName = spec.name;
		controller.uiPrefab = ui;
		// ChaseCam looks at its focus point, so the cockpit's stands ahead and the camera sits back in the cockpit.
		FocusPoint cockpit = FocusPoint(go, "CockpitView", new Vector3(0, 0, -9), false);
		cockpit.transform.localPosition = new Vector3(0, 1, 10);
		// Order is cockpit, chase, far; only the cockpit view disallows orbiting.
		controller.focusPoints = new FocusPoint[] {
			cockpit,
			FocusPoint(go, "ChaseView", new Vector3(0, 4, -15), true),
			FocusPoint(go, "FarView", new Vector3(0, 10, -40), true),
		};

		// Only the f16 gets the F16EffectsController subtype.
		EffectsController effects = (EffectsController)go.AddComponent(spec.name == "f16" ? typeof(F16EffectsController) : typeof(EffectsController));
		effects.gearEffects = Child<GearEffects>(go, "Gear");
		effects.gearEffects.animator = effects.gearEffects.gameObject.AddComponent<Animator>();
		effects.gearEffects.gearTouchDownClip = Clip("gear-touchdown");
		effects.gearEffects.gearUpClip = Clip("gear-up");
		effects.gearEffects.gearDownClip = Clip("gear-down");

		effects.engineEffects = Child<EngineEffects>(go, "Engines");
		// Only turbine aircraft count as jets; the c130's turboprops get sound loops but an empty
		// flame array.
		bool jet = spec.engineType == Propulsion.EngineType.TurbineEngine;
		effects.engineEffects.engineSounds = new EngineSoundLoopsController[spec.engineCount];
		effects.engineEffects.jetFlames = new ParticleJetFlame[jet ? spec.engineCount : 0];
		// Each engine gets an object with an engine-loop sound; piston engines add a rotor and a
		// blurred rotor, jets a flame.
		for (int i = 0; i < spec.engineCount; i++) {
			GameObject engine = Child(effects.engineEffects.gameObject, "Engine" + i);
			engine.AddComponent<AudioSource>().clip = Clip("engine-loop");
			effects.engineEffects.engineSounds[i] = engine.AddComponent<EngineSoundLoopsController>();
			if (spec.engineType == Propulsion.EngineType.PistonEngine) {
				EngineRotor rotor = engine.AddComponent<EngineRotor>();
				rotor.engineNumber = i;
				rotor.axis = EngineRotorRotationAxis.z;
				rotor.rotor = Child(engine, "Rotor");
				rotor.blurredRotor = Child(engine, "BlurredRotor");
			}
			if (jet) {
				GameObject flame = Child(engine, "JetFlame");
				flame.AddComponent<ParticleSystem>().startLifetime = 1f;
				ParticleJetFlame jetFlame = flame.AddComponent<ParticleJetFlame>();
				jetFlame.engineNumber = i;
				// The same flame settings apply to every jet engine, whatever the aircraft.
				jetFlame.maxThrust = 30000f;
				jetFlame.bias = 0.1f;
				jetFlame.engineGlow = Child(flame, "Glow");
				jetFlame.engineGlow.AddComponent<MeshRenderer>().material = Blank();
				jetFlame.engineOffColor = new Color(0.2f, 0.2f, 0.2f);
				jetFlame.engineGlowColor = new Color(1f, 0.6f, 0.2f);
				effects.engineEffects.jetFlames[i] = jetFlame;
			}
		}

		GameObject surfaces = Child(go, "Surfaces");
		StandardConfigAeroSurfaceEffects aero = surfaces.AddComponent<StandardConfigAeroSurfaceEffects>();
		// The rudder hinges on y, every other group on x.
		aero.flaps = Surfaces(surfaces, "Flap", AeroSurfaceRotationAxis.x);
		aero.leftAilerons = Surfaces(surfaces, "LeftAileron", AeroSurfaceRotationAxis.x);
		aero.rightAilerons = Surfaces(surfaces, "RightAileron", AeroSurfaceRotationAxis.x);
		aero.elevators = Surfaces(surfaces, "Elevator", AeroSurfaceRotationAxis.x);
		aero.rudder = Surfaces(surfaces, "Rudder", AeroSurfaceRotationAxis.y);
		aero.airbrakes = Surfaces(surfaces, "Airbrake", AeroSurfaceRotationAxis.x);
		aero.spoilers = Surfaces(surfaces, "Spoiler", AeroSurfaceRotationAxis.x);
		effects.aeroEffects = aero;

		// Crash sounds and smoke sit under a Crash child.
		effects.crashEffects = Child<CrashEffects>(go, "Crash");
		effects.crashEffects.explosion = Clip("explosion");
		effects.crashEffects.lowImpact = Clip("low-impact");
		effects.crashEffects.highImpact = Clip("high-impact");
		effects.crashEffects.crashSmoke = Child<ParticleEmitter>(effects.crashEffects.gameObject, "Smoke");
		return go;
	}
}
