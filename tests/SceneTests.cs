/*
 * Checks what the player sees and the screens around a flight: cameras, the menu orbit, cockpit
 * gauges, effects, clouds, terrain tile streaming, the start-up check, settings widgets and the
 * cloud data file. Each test loads a level through Game, drives it with Host steps, touches and
 * key presses, then reads back transforms, widget values, materials and recorded clips. Some of
 * the state read here outlives a level, such as the played-clip list and the static cloud data, so
 * those tests clear or set it first.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Cameras, cockpit, effects, clouds, terrain streaming, start-up and settings screens.
/// </summary>
public class SceneTests {
	[Fact]
	public void ChaseCameraFollowsFocusPointsOrbitsZoomsAndCrashViewPullsIn() {
		AircraftController c = Game.Fly("c172");
		ChaseCam cam = Game.Find<ChaseCam>("ChaseCam");
		// The first focus point is the cockpit view; after one second the camera must look along
		// the aircraft's forward axis to within 0.02.
		Assert.Equal(c.focusPoints[0], cam.focusPoint);
		Host.Run(1);
		Assert.True(Vector3.Distance(cam.transform.rotation * Vector3.forward, c.transform.rotation * Vector3.forward) < 0.02f, "cockpit view looks ahead");
		c.NextView();
		Assert.Equal(c.focusPoints[1], cam.focusPoint);
		Host.Run(2);
		// The home position is in the focus point's local space, so it is transformed before being
		// compared with the camera.
		Vector3 home = c.focusPoints[1].transform.TransformPoint(cam.CamHomePosition);
		Assert.True(Vector3.Distance(cam.transform.position, home) < 0.5f);

		Host.Touch(0, new Vector2(700, 400), TouchPhase.Began);
		Host.Step();
		// Dragging one finger 100 px to the right orbits the camera, taking the home position's x
		// below -0.2.
		Host.Touch(0, new Vector2(800, 400), TouchPhase.Moved);
		Host.Step();
		Assert.True(cam.CamHomePosition.x < -0.2f, "orbit " + cam.CamHomePosition);
		Host.Touch(0, new Vector2(800, 400), TouchPhase.Ended);
		Host.Step();
		float distance = cam.CamHomePosition.magnitude;
		// The fingers start 300 px apart and close to 200 and then 100 px; this pinch must
		// increase the home distance.
		Host.Touch(0, new Vector2(600, 400), TouchPhase.Began);
		Host.Touch(1, new Vector2(900, 400), TouchPhase.Began);
		Host.Step();
		Host.Touch(0, new Vector2(650, 400), TouchPhase.Moved);
		Host.Touch(1, new Vector2(850, 400), TouchPhase.Moved);
		Host.Step();
		Host.Touch(0, new Vector2(700, 400), TouchPhase.Moved);
		Host.Touch(1, new Vector2(800, 400), TouchPhase.Moved);
		Host.Step();
		Assert.True(cam.CamHomePosition.magnitude > distance, "zoom " + cam.CamHomePosition.magnitude);
		Host.Touch(0, new Vector2(650, 400), TouchPhase.Ended);
		Host.Touch(1, new Vector2(850, 400), TouchPhase.Ended);
		Host.Step();

		// Moving the focus point 100 units before OnCrash checks that the crash view follows it
		// and pulls in to about 10 units.
		c.focusPoints[1].transform.position += new Vector3(0, 0, 100);
		cam.SendMessage("OnCrash");
		Host.Run(2);
		Assert.InRange(Vector3.Distance(cam.transform.position, c.focusPoints[1].transform.position), 9, 11);
	}

	[Fact]
	public void MenuOrbitCameraCirclesTheDisplayAircraft() {
		Game.Load(Scenes.MENU);
		Transform orbit = GameObject.Find("MenuCamera").transform;
		Transform display = GameObject.Find("DisplayAircraft").transform;
		Assert.Equal(display.GetComponent<FocusPoint>(), Game.Find<ChaseCam>("ChaseCam").focusPoint);
		Vector3 start = orbit.position;
		Host.Run(2.5f);
		// The orbit keeps its distance to the display aircraft to two decimal places while moving
		// more than 5 units in 2.5 s.
		Assert.Equal(Vector3.Distance(start, display.position), Vector3.Distance(orbit.position, display.position), 2);
		Assert.True(Vector3.Distance(start, orbit.position) > 5);
	}

	[Fact]
	public void GaugesStickAndGearBarShowTheAircraft() {
		AircraftController c = Game.Fly("c172");
		Game.Send(c, "StartEngine", true);
		Host.SetAxis("Vertical", 1);
		Host.Run(4);
		GameObject ui = GameObject.Find("CockpitUI(Clone)");
		RPMGauge rpm = ui.GetComponentsInChildren<RPMGauge>()[0];
		// The needle's euler z turns the other way, so 360 minus it is the swept angle. The gauge
		// must show 0.1° per rpm, so 2000 rpm reads 200°.
		float rpmAngle = 360 - rpm.needle.localRotation.eulerAngles.z;
		Assert.Equal(c.aircraft.propulsion.GetEngine(0) is PistonEngine ? ((PistonEngine)c.aircraft.propulsion.GetEngine(0)).PropellerRPM * 0.1f : 0, rpmAngle, 0);
		FuelGauge fuel = ui.GetComponentsInChildren<FuelGauge>()[0];
		// The fuel needle's angle is the first tank's content divided by 6.7 and scaled by
		// 270/400.
		Assert.Equal(c.aircraft.propulsion.GetFuelTank(0).ContentLbs / 6.7f * 270 / 400, 360 - fuel.needle.localRotation.eulerAngles.z, 0);
		Assert.Equal(1, ui.GetComponentsInChildren<GearProgressIndicator>()[0].gearProgressBar.sliderValue);
		FlyingStick stick = ui.GetComponentsInChildren<FlyingStick>()[0];
		float elevators = c.SteerController.GetSteerControls().elevators;
		// The stick tilts 45° per unit of elevator, and the outline intensity is
		// elevators·45/√(2·45²), about 0.707 times the elevator value.
		Assert.Equal(elevators * 45, stick.transform.localRotation.eulerAngles.x, 1);
		Assert.Equal(elevators * 45 / Mathf.Sqrt(45 * 45 * 2), stick.outlineRenderer.sharedMaterial.GetFloat("_Intensity"), 2);
		Assert.Equal(c.transform.rotation.eulerAngles, ui.GetComponentsInChildren<FollowRotation>()[0].transform.rotation.eulerAngles);
	}

	[Fact]
	public void EffectsFollowEnginesGearAndSurfaces() {
		AircraftController c = Game.Fly("c172");
		AudioSource.playedClips.Clear();
		Game.Send(c, "StartEngine", true);
		Game.Send(c, "SetThrottle", 1f);
		c.SetFlaps(1);
		Host.Run(4);
		EffectsController effects = c.GetComponent<EffectsController>();
		Assert.True(effects.GetEngineEffects().engineSounds[0].GetComponent<AudioSource>().isPlaying);
		EngineRotor rotor = c.GetComponentsInChildren<EngineRotor>()[0];
		// Once the engine turns, the blurred rotor shows and the solid one hides; full flaps put
		// the first flap surface at 30°.
		Assert.True(rotor.blurredRotor.activeSelf);
		Assert.False(rotor.rotor.activeSelf);
		AeroSurface flap = ((StandardConfigAeroSurfaceEffects)effects.GetAeroEffects()).flaps[0];
		Assert.Equal(30, flap.transform.localRotation.eulerAngles.x, 1);
		c.GearUp();
		// Raising the gear sets the animator's gear_up_cmd and plays the gear-up clip, which is
		// why the clip list was cleared first.
		Assert.True(effects.GetGearEffects().animator.GetBool("gear_up_cmd"));
		Assert.Contains(AudioSource.playedClips, clip => clip.name == "gear-up");

		c = Game.Fly("f16");
		ParticleJetFlame flame = c.GetComponentsInChildren<ParticleJetFlame>()[0];
		Assert.False(flame.particleSystem.isPlaying);
		Game.Send(c, "StartEngine", true);
		Game.Send(c, "SetThrottle", 1f);
		Host.Run(10);
		// Ten seconds at full throttle light the flame with a lifetime above 0.5 and a glow colour
		// other than the engine-off colour.
		Assert.True(flame.particleSystem.isPlaying);
		Assert.True(flame.particleSystem.startLifetime > 0.5f);
		Assert.NotEqual(flame.engineOffColor, flame.engineGlow.renderer.material.GetColor("_Color"));
		// Two seconds after StopEngine, both the flame and the engine sound have stopped.
		Game.Send(c, "StopEngine");
		Host.Run(2);
		Assert.False(flame.particleSystem.isPlaying);
		Assert.False(c.GetComponent<EffectsController>().GetEngineEffects().engineSounds[0].GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void CloudsScatterInTheirBandFaceTheViewerAndRespawnAhead() {
		Game.Fly("c172");
		CloudMachine machine = Game.Find<CloudMachine>("ChaseCam");
		Transform viewer = machine.transform;
		GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
		Assert.NotEmpty(clouds);
		foreach (GameObject cloud in clouds) {
			Assert.InRange(cloud.transform.position.y, 300, 1500);
		}
		Transform billboard = clouds[0].transform.Find("Billboard");
		Vector3 toViewer = (viewer.position - billboard.position).normalized;
		// The billboard's forward axis must point at the viewer to within 0.01.
		Assert.True(Vector3.Distance(billboard.forward, toViewer) < 0.01f);
		// Jumping the viewer 20,000 units along x and stepping once must leave only clouds between
		// the viewer and coverRadius + 1 ahead of it on x.
		viewer.position += new Vector3(20000, 0, 0);
		Host.Step();
		clouds = GameObject.FindGameObjectsWithTag("Cloud");
		Assert.NotEmpty(clouds);
		foreach (GameObject cloud in clouds) {
			Assert.InRange(cloud.transform.position.y, 300, 1500);
			Assert.InRange(cloud.transform.position.x, viewer.position.x, viewer.position.x + machine.coverRadius + 1);
		}

		// Builds a temporary player folder holding clouddata.xml under StreamingAssets, then loads
		// the flight level as a Linux player with that folder as its data path.
		string player = Path.Combine(Path.GetTempPath(), "flighthost-linux-player");
		Directory.CreateDirectory(Path.Combine(player, "StreamingAssets/data/clouds"));
		File.Copy(Path.Combine(Application.dataPath, "assets/data/clouds/clouddata.xml"), player + "/StreamingAssets" + CloudMachine.clouddataPath, true);
		Host.ResetScene();
		Scenes.Setup("c172", "keyboard");
		Host.SetPlatform(RuntimePlatform.LinuxPlayer);
		Host.SetDataPath(player);
		// Clearing the static cloud data forces a fresh read from the new path instead of reusing
		// the data parsed by the earlier load.
		CloudMachine.cloudData = null;
		Application.LoadLevel(Scenes.FLIGHT);
		Host.Run(0.1f);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Cloud"));
	}

	[Fact]
	public void TilesStreamNearestFirstThenAroundThePlayer() {
		Game.Load(Scenes.FLIGHT);
		GameObject loading = Game.Find<GameController>("GameController").loadingScreen;
		// The loading screen shows until tiles arrive, and the first tile to appear must be
		// Map_0-0.
		Assert.True(loading.activeSelf);
		while (GameObject.FindGameObjectsWithTag("Tile").Length == 0) {
			Host.Step();
		}
		Assert.Equal("Map_0-0", GameObject.FindGameObjectsWithTag("Tile")[0].name);
		// Negative tile indices wrap: column -1 gives the prefix Map_3-0.
		Assert.Equal("Map_3-0", ZoneLoader.GetPrefix(-1, 0));
		Host.Run(3);
		Assert.NotNull(GameObject.Find("Aircraft(Clone)"));
		Assert.False(loading.activeSelf);
		// After three seconds the aircraft exists, the loading screen is gone and nine tiles are
		// loaded. The centre tile's right neighbour is linked, its base map distance is set, and
		// SetLOD reaches the loaded terrain.
		Assert.Equal(9, GameObject.FindGameObjectsWithTag("Tile").Length);
		Terrain center = GameObject.Find("/Map_0-0").transform.Find("Terrain").GetComponent<Terrain>();
		Assert.Equal(GameObject.Find("/Map_1-0").transform.Find("Terrain").GetComponent<Terrain>(), center.rightNeighbor);
		Assert.Equal(100000f, center.basemapDistance);
		ZoneLoader.SetLOD(2);
		Assert.Equal(2, center.heightmapMaximumLOD);
		Transform water = GameObject.Find("Water").transform;
		// The water follows the camera on x and stays at height -1.
		Assert.Equal(GameObject.Find("ChaseCam").transform.position.x, water.position.x);
		Assert.Equal(-1, water.position.y);
		// Detaching the player lets SetPosition move the streaming centre by hand. Stepping until
		// the tile count leaves 9 waits for the reload to begin.
		ZoneLoader.SetPlayerTransform(null);
		ZoneLoader.SetPosition(new Vector3(7000, 0, 1000));
		while (GameObject.FindGameObjectsWithTag("Tile").Length == 9) {
			Host.Step();
		}
		ZoneLoader.SetLOD(1);
		Host.Run(3);
		// Once streaming settles, Map_0-0 sits at (8000, 0, 0) around the new centre.
		Assert.Equal(new Vector3(8000, 0, 0), GameObject.Find("/Map_0-0").transform.position);
	}

	[Fact]
	public void StartupStopsAtTheGenuineCheckAndEscapeQuits() {
		Game.Load(Scenes.STARTUP);
		Host.Step();
		StartupChecks checks = Game.Find<StartupChecks>("StartupChecks");
		// Under the host the genuine check fails, showing a quit button but no download button and
		// recording a failure event.
		Assert.Equal("Genuine check failed. Please download again ...", checks.messageLabel.text);
		Assert.True(checks.quitButton.activeSelf);
		Assert.False(checks.downloadButton.activeSelf);
		Assert.Contains("event GENUINE_CHECK_FAILED_EVENT", FlurryAgent.Instance.records);
		Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
		// The screen is still there a second later, and Escape then requests quitting and ends the
		// analytics session.
		Host.Run(1);
		Assert.NotNull(GameObject.Find("StartupChecks"));
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.QuitRequested);
		Assert.Contains("endSession", FlurryAgent.Instance.records);
	}

	[Fact]
	public void SettingsListsSavedSliderAndSpringSlider() {
		Game.Load(Scenes.MENU);
		Assert.Equal(new[] { "LOW", "MEDIUM", "HIGH" }, Game.Find<UIPopupList>("QualityOptions").items);
		Assert.Equal(new[] { "KEYBOARD", "JOYPAD", "TILT" }, Game.Find<UIPopupList>("InputOptions").items);
		UISlider saved = Game.Find<UISlider>("SensitivitySlider");
		// The sensitivity value must survive reloading the menu.
		saved.sliderValue = 0.8f;
		Game.Load(Scenes.MENU);
		Assert.Equal(0.8f, Game.Find<UISlider>("SensitivitySlider").sliderValue);

		Game.Load(Scenes.FLIGHT);
		UISlider spring = Game.Find<UISlider>("SpringSlider");
		spring.sliderValue = 1;
		// While the thumb is pressed, the spring slider holds 1; after release it eases back to
		// about 0.5 within five seconds.
		spring.thumb.SendMessage("OnPress", true);
		Host.Run(1);
		Assert.Equal(1, spring.sliderValue);
		spring.thumb.SendMessage("OnPress", false);
		Host.Run(5);
		Assert.InRange(spring.sliderValue, 0.499f, 0.51f);
	}

	[Fact]
	public void CloudDescriptorSavesAndLoadsBack() {
		string path = Path.Combine(Application.dataPath, "assets/data/clouds/clouddata.xml");
		CloudTypeDescriptor data = CloudTypeDescriptor.Load(path);
		string copy = Path.GetTempFileName();
		// The value is changed before saving so the round trip must carry the change, along with
		// the first type's name and a sprite size.
		data.cloudTypes[0].maxAltitude = 2000;
		data.Save(copy);
		CloudTypeDescriptor back = CloudTypeDescriptor.LoadFromText(File.ReadAllText(copy));
		File.Delete(copy);
		Assert.Equal(CloudType.CloudTypeName.CUMULUS, back.cloudTypes[0].cloudTypeName);
		Assert.Equal(2000, back.cloudTypes[0].maxAltitude);
		Assert.Equal(data.cloudTypes[0].sprites[0].averageSize, back.cloudTypes[0].sprites[0].averageSize);
		// A document carrying a DOCTYPE must be refused with InvalidOperationException.
		Assert.Throws<System.InvalidOperationException>(() => CloudTypeDescriptor.LoadFromText("<!DOCTYPE x []><CloudTypeDescriptor/>"));
	}
}
