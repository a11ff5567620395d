/*
 * Checks single rules apart from whole flights: the input queue's conversions, the touchdown G
 * bands, steering easing and the stick dead zone, the camera's ground clearance and VectorPID's
 * arithmetic. The touchdown test writes the flight model's initial conditions and re-initialises
 * it, so several drops can run on one loaded flight.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: property conversions and the input queue, G bands, steering,
/// camera clearance and the PID controllers.
/// </summary>
public class RuleTests {
	/// <summary>
	/// Exposes the protected queue and conversion helpers; UpdateOutputs is left empty so only the
	/// input side runs.
	/// </summary>
	class Probe : SimInputSystem {
		public override void UpdateOutputs() {
		}

		public void Queue(string prop, object val) {
			AddInput(prop, val);
		}

		public bool Bool(string prop) {
			return GetBoolean(prop);
		}

		public int Int(string prop) {
			return GetInt(prop);
		}
	}

	[Fact]
	public void InputsWaitForTheNextPushArriveInOrderAndConvert() {
		Probe probe = new Probe();
		probe.Queue("test/value", 0.25f);
		probe.Queue("test/value", 0.75f);
		probe.Queue("test/flag", true);
		probe.Queue("test/count", 3);
		probe.Queue("test/text", "dropped");
		// Nothing is written until UpdateInputs. Two writes to one property leave the later value,
		// true becomes 1, an int passes through, and the string is dropped, leaving 0.
		Assert.Equal(0, JSB.GetProperty("test/value"));
		probe.UpdateInputs();
		Assert.Equal(0.75, JSB.GetProperty("test/value"));
		Assert.Equal(1, JSB.GetProperty("test/flag"));
		Assert.Equal(3, JSB.GetProperty("test/count"));
		Assert.Equal(0, JSB.GetProperty("test/text"));
		// The readers convert the stored double: 0.5 reads as false and -1.5 as -2.
		JSB.SetProperty("test/value", 0.5);
		Assert.False(probe.Bool("test/value"));
		JSB.SetProperty("test/value", -1.5);
		Assert.Equal(-2, probe.Int("test/value"));
		// A second push with nothing queued leaves 0, so the first push must have emptied the
		// queue instead of replaying 0.75.
		JSB.SetProperty("test/value", 0);
		probe.UpdateInputs();
		Assert.Equal(0, JSB.GetProperty("test/value"));
	}

	/// <summary>
	/// Drops the aircraft from just above its wheels at the given sink rate and steps until the
	/// touchdown's impact shows.
	/// </summary>
	static void Drop(AircraftController c, float sinkFps) {
		AudioSource.playedClips.Clear();
		JSB.SetProperty("ic/h-sl-ft", 6.7);
		JSB.SetProperty("ic/u-fps", 1);
		JSB.SetProperty("ic/w-fps", sinkFps);
		JSB.Initialize(2);
		for (int i = 0; i < 50 && !c.aircraft.crashDetect.Impact; i++) {
			Host.Step();
		}
	}

	static string ImpactSounds() {
		// Joins the names ending in -impact, in play order, with commas. The result is empty when
		// none played, so a single name means one reaction per drop.
		return string.Join(",", AudioSource.playedClips.FindAll(clip => clip.name.EndsWith("-impact"))
			.ConvertAll(clip => clip.name).ToArray());
	}

	[Fact]
	public void EachTouchdownActsOnceInItsHighestGBand() {
		AircraftController c = Game.Fly("c172");
		Assert.False(c.aircraft.crashDetect.Impact);
		// A sink rate of 12 ft/s breaks the gear and plays only the low clip; a second later the
		// flags are clear for the next drop. At 25 ft/s only the high clip plays, and at 46 ft/s
		// Over40G is set with no impact clip and no crash.
		Drop(c, 12);
		Assert.True(c.aircraft.crashDetect.GearBreak);
		Host.Run(1);
		Assert.Equal("low-impact", ImpactSounds());
		Assert.False(c.aircraft.crashDetect.Impact);
		Assert.False(c.aircraft.crashDetect.GearBreak);
		Drop(c, 25);
		Host.Run(1);
		Assert.Equal("high-impact", ImpactSounds());
		Drop(c, 46);
		Assert.True(c.aircraft.crashDetect.Over40G);
		Host.Run(1);
		Assert.Equal("", ImpactSounds());
		Assert.False(c.aircraft.crashDetect.Over40G);
		Assert.False(c.aircraft.crashDetect.Crashed);
	}

	[Fact]
	public void SteeringEasesTowardItsInputAndTheStickHasADeadZone() {
		AircraftController c = Game.Fly("c172");
		Host.SetAxis("Vertical", 1);
		Host.Step();
		Host.Step();
		Assert.Equal(0.0396f, c.SteerController.GetSteerControls().elevators, 4);
		Host.SetAxis("Vertical", 0);

		Game.Fly("c172", "joypad");
		Joystick stick = Game.Find<Joystick>("SteerController");
		// With a 0.2 dead zone on each axis and normalised output, the press at (165, 240) must
		// give x exactly 0 and y 0.5, and lifting the finger returns the stick to zero.
		stick.deadZone = new Vector2(0.2f, 0.2f);
		stick.normalize = true;
		Host.Touch(0, new Vector2(165, 240), TouchPhase.Began);
		Host.Step();
		Assert.Equal(0, stick.position.x);
		Assert.Equal(0.5f, stick.position.y, 3);
		Host.Touch(0, new Vector2(165, 240), TouchPhase.Ended);
		Host.Step();
		Assert.Equal(Vector2.zero, stick.position);
	}

	[Fact]
	public void ChaseCameraKeepsItsClearanceAboveTheTerrain() {
		Game.Fly("c172");
		ChaseCam cam = Game.Find<ChaseCam>("ChaseCam");
		// In world space the home height is held no lower than 1: -5 and 0.5 become 1, while 10
		// stays. In local space the same floor applies after transforming through the focus point.
		cam.focusPoint.localSpace = false;
		cam.CamHomePosition = new Vector3(1000, -5, 1000);
		Assert.Equal(1, cam.CamHomePosition.y, 3);
		cam.CamHomePosition = new Vector3(1000, 0.5f, 1000);
		Assert.Equal(1, cam.CamHomePosition.y, 3);
		cam.CamHomePosition = new Vector3(1000, 10, 1000);
		Assert.Equal(10, cam.CamHomePosition.y, 3);
		cam.focusPoint.localSpace = true;
		cam.transform.position += new Vector3(0, 300, 0);
		cam.CamHomePosition = new Vector3(0, -5, -15);
		Assert.Equal(1, cam.focusPoint.transform.TransformPoint(cam.CamHomePosition).y, 3);
	}

	[Fact]
	public void VectorPIDDrivesThreeControllersTogether() {
		// The expected numbers work out as P·e + I·Σ(e·dt) + D·(e − previous e)/dt, where e is the
		// first argument minus the second and the previous error starts at 0. For x: 2·1 + 0.5 +
		// 0.5·2 = 3.5, then 2·0.5 + 0.75 − 0.5 = 1.25. After reset with gains (1, 1, 0), z gives 3
		// + 1.5 = 4.5.
		VectorPID pid = new VectorPID(2, 1, 0.5f);
		Vector3 output = pid.Update(new Vector3(1, 2, 0), Vector3.zero, 0.5f);
		Assert.Equal(3.5f, output.x, 4);
		Assert.Equal(7, output.y, 4);
		Assert.Equal(0, output.z, 4);
		output = pid.Update(new Vector3(1, 2, 0), new Vector3(0.5f, 2, 0), 0.5f);
		Assert.Equal(1.25f, output.x, 4);
		Assert.Equal(-1, output.y, 4);
		pid.reset();
		pid.SetPID(1, 1, 0);
		output = pid.Update(new Vector3(1, 2, 3), Vector3.zero, 0.5f);
		Assert.Equal(3, output.y, 4);
		Assert.Equal(4.5f, output.z, 4);
	}
}
