/*
 * Runs whole flights through the game's scene loop. Each test loads the flight level with
 * Game.Fly, which resets the shared scene. It then feeds messages, axes, touches or accelerometer
 * readings through Host and checks the flight model, the aircraft's transform and the effects that
 * follow. Host.Run advances simulated seconds and Host.Step advances one frame, so an assert only
 * sees a command after the frames that apply it. The engine loop and the played-clip list are
 * static and shared, so a test clears what it reads.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Flying, engines, cockpit commands, steering, crashes and the aircraft's lifecycle.
/// </summary>
public class FlightTests {
	[Fact]
	public void AircraftTakesOffAndTheTransformFollowsTheModel() {
		AircraftController c = Game.Fly("c172");
		AircraftCore core = c.aircraft;
		Assert.False(core.SimulationHold);
		Assert.True(core.gear.GearWow);
		// Forty seconds of full throttle and back stick lift the aircraft clear of the ground. The
		// last two asserts require the transform to equal the model's location and attitude
		// exactly.
		Game.TakeOff(c, 40);
		Assert.False(core.gear.GearWow);
		Assert.True(core.location.HAglFt > 50, "agl " + core.location.HAglFt);
		Assert.True(c.transform.position.z > Scenes.spawnPosition.z + 100);
		Assert.Equal(core.location.LocationVector, c.transform.position);
		Assert.Equal(core.attitude.Rotation.eulerAngles, c.transform.rotation.eulerAngles);
	}

	[Fact]
	public void EnginesStartThrottleAndStopThroughSendMessage() {
		AircraftController c = Game.Fly("c310");
		PistonEngine left = (PistonEngine)c.aircraft.propulsion.GetEngine(0);
		PistonEngine right = (PistonEngine)c.aircraft.propulsion.GetEngine(1);
		// The digit suffix picks one engine by index: after only engine 1 is started, engine 0
		// still reads 0 rpm.
		Game.Send(c, "StartEngine1", true);
		Host.Run(3);
		Assert.Equal(0, left.PropellerRPM);
		Assert.True(right.PropellerRPM > 0);
		Game.Send(c, "StartEngine0", true);
		// Only engine 1 gets full throttle, so its thrust must exceed engine 0's even though both
		// engines now run.
		Game.Send(c, "SetThrottle1", 1f);
		Host.Run(3);
		Assert.True(left.PropellerRPM > 0);
		Assert.True(right.ThrustLbs > left.ThrustLbs);
		// StartEngine with false and no index stops the engines; the check is that engine 1 is
		// back at 0 rpm.
		Game.Send(c, "StartEngine", false);
		Host.Run(3);
		Assert.Equal(0, right.PropellerRPM);

		c = Game.Fly("f16");
		TurbineEngine jet = (TurbineEngine)c.aircraft.propulsion.GetEngine(0);
		float fuel = c.aircraft.propulsion.TotalFuelLbs;
		Game.Send(c, "StartEngine", true);
		Host.Run(8);
		Assert.True(jet.N1 > 50, "n1 " + jet.N1);
		Assert.True(c.aircraft.propulsion.TotalFuelLbs < fuel);
		// The turbine winds down rather than stopping dead, so after eight seconds the test only
		// requires N1 below 20.
		Game.Send(c, "StopEngine");
		Host.Run(8);
		Assert.True(jet.N1 < 20, "n1 " + jet.N1);
	}

	[Fact]
	public void CockpitCommandsMoveGearFlapsBrakesAndF16Controls() {
		AircraftController c = Game.Fly("f16");
		F16FCS fcs = (F16FCS)c.aircraft.fcs;
		// All the commands are set together, then six seconds let the flap and spoiler surfaces
		// travel to their commanded positions.
		c.SetFlaps(1);
		c.SetSpoilers(0.5f);
		c.SetBrakes(true);
		fcs.HookEngage = true;
		fcs.CanopyEngage = true;
		Host.Run(6);
		Assert.Equal(1, fcs.FlapPosNorm, 2);
		Assert.Equal(0.5f, fcs.SpoilerPosNorm, 2);
		Assert.Equal(1, c.aircraft.gear.CenterBrakeCmdNorm);
		Assert.Equal(1, JSB.GetProperty("fcs/left-brake-cmd-norm"));
		Assert.True(fcs.HookPosNorm);
		Assert.True(fcs.CanopyPosNorm);
		// The brake release and the gear commands below are read back without running a frame, so
		// each must take effect within the call itself.
		c.SetBrakes(false);
		Assert.Equal(0, c.aircraft.gear.RightBrakeCmdNorm);
		c.SetGearPos(0.5f);
		Assert.Equal(0.5f, c.aircraft.gear.GearCmdNorm);
		c.GearUpPos(true);
		Assert.Equal(0, c.aircraft.gear.GearCmdNorm);
		c.GearUpPos(false);
		Assert.Equal(1, c.aircraft.gear.GearCmdNorm);
	}

	[Fact]
	public void KeyboardSteeringReachesTheControlSurfaces() {
		AircraftController c = Game.Fly("c172");
		// Right roll input also steers the nose wheel positive, while the rudder command comes out
		// negative.
		Host.SetAxis("Horizontal", 1);
		Host.Run(2);
		Assert.True(c.aircraft.fcs.AileronCmdNorm > 0.5f);
		Assert.True(c.aircraft.fcs.LeftAileronPosNorm > 0.5f);
		Assert.True(c.aircraft.gear.SteerCmdNorm > 0.5f);
		Assert.True(c.aircraft.fcs.RudderCmdNorm < 0);
	}

	[Fact]
	public void JoypadStickDrivesTheElevator() {
		AircraftController c = Game.Fly("c172", "joypad");
		Host.Touch(1, new Vector2(150, 290), TouchPhase.Began);
		Host.Run(2);
		Assert.True(c.SteerController.GetSteerControls().elevators > 0.5f);
		Assert.True(c.aircraft.fcs.ElevatorCmdNorm > 0.5f);

		Game.Fly("c172", "joypad");
		Joystick stick = Game.Find<Joystick>("SteerController");
		// This second pad is inset at x 900 and is 300 px wide, so it covers x 900–1200. A finger
		// that began on the first stick and moves to x 1050 must be taken by the new pad and
		// released by the old one.
		GameObject pad = new GameObject("TouchPad");
		pad.tag = "joystick";
		pad.AddComponent<GUITexture>().texture = new Texture2D(64, 64);
		pad.GetComponent<GUITexture>().pixelInset = new Rect(900, 0, 300, 300);
		Joystick other = pad.AddComponent<Joystick>();
		Host.Touch(0, new Vector2(150, 150), TouchPhase.Began);
		Host.Step();
		Assert.True(stick.isFingerDown);
		Host.Touch(0, new Vector2(1050, 150), TouchPhase.Moved);
		Host.Step();
		Assert.True(other.isFingerDown);
		Assert.False(stick.isFingerDown, "a finger drives one stick of the reloaded scene");
	}

	[Fact]
	public void TiltSteersAndATouchInTheStickViewTogglesIt() {
		AircraftController c = Game.Fly("c172", "tilt");
		Host.SetAcceleration(new Vector3(0, 0, -1));
		Host.Run(0.1f);
		UILabel tilt = Game.Find<UILabel>("TiltLabel");
		Assert.Equal("TILT ON", tilt.text);
		Host.SetAcceleration(new Vector3(0.5f, 0, -0.8f));
		Host.Run(2);
		Assert.True(c.aircraft.fcs.AileronCmdNorm > 0.2f);
		Host.Touch(0, new Vector2(100, 100), TouchPhase.Ended);
		Host.Step();
		Assert.Equal("TILT OFF", tilt.text);
		// Puts back the level reading so the tilt set here does not carry into later tests.
		Host.SetAcceleration(new Vector3(0, 0, -1));
	}

	[Fact]
	public void DescentIntoTheGroundWithTheGearUpRunsTheCrashSequence() {
		AircraftController c = Game.Fly("c172");
		Game.TakeOff(c, 30);
		// Cleared after take-off so only clips from the crash sequence are checked.
		AudioSource.playedClips.Clear();
		c.GearUp();
		// With the gear raised, forward stick (the opposite of TakeOff's -1) flies the aircraft
		// into the ground within 30 s. The asserts then check the handover to the rigidbody, the
		// explosion clip, the smoke, the locked camera and the recorded crash event.
		Host.SetAxis("Vertical", 1);
		Host.Run(30);
		AircraftCore core = c.aircraft;
		Assert.True(core.crashDetect.Crashed);
		Assert.True(core.SimulationHold);
		Assert.True(c.paused);
		Assert.False(c.rigidbody.isKinematic);
		Assert.Contains(AudioSource.playedClips, clip => clip.name == "explosion");
		Assert.True(c.GetComponent<EffectsController>().GetCrashEffects().crashSmoke.emit);
		Assert.False(Game.Find<ChaseCam>("ChaseCam").allowFocusPointChange);
		Assert.Contains("event AIRCRAFT_CRASH", FlurryAgent.Instance.records);
	}

	[Fact]
	public void PauseResumeAndTerminate() {
		AircraftController c = Game.Fly("c172");
		c.PauseEntity();
		Assert.True(c.aircraft.SimulationHold);
		c.SendMessage("Resume");
		Assert.False(c.aircraft.SimulationHold);
		// Destroying the aircraft must end its timed online event and leave the gear position
		// property at 0.
		Object.DestroyImmediate(c.gameObject);
		Assert.Contains("endTimedEvent AIRCRAFT_ONLINE", FlurryAgent.Instance.records);
		Assert.Equal(0, JSB.GetProperty("gear/gear-pos-norm"));
	}
}
