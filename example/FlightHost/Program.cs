// The start: plays Unity's part for the game's scripts. It sets up the device, builds the chosen
// level and runs the player loop on commands read from standard input.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game from a console: checks the arguments, has Scenes register and build the levels,
/// then reads one command per line and applies it through Host or the scene's objects.
/// </summary>
public static class Program {
	/// <summary>
	/// Degrees per radian; Status multiplies the flight model's radian attitude by it, so 1.5708
	/// rad prints as 90.0.
	/// </summary>
	const float DEG = 57.29578f;
	const string USAGE = "usage: FlightHost.exe startup | menu | flight <c172|c310|f16|c130|a320> [keyboard|joypad|tilt]";

	/// <summary>
	/// Missing arguments fall back to an empty mode, a null aircraft and keyboard input; returns 2
	/// on bad usage and 0 once the command loop ends.
	/// </summary>
	public static int Main(string[] args) {
		string mode = args.Length > 0 ? args[0] : "";
		string aircraft = args.Length > 1 ? args[1] : null;
		string input = args.Length > 2 ? args[2] : "keyboard";
		// Flight mode also needs an aircraft name found in the Scenes table; startup and menu
		// ignore the second and third arguments.
		if ((mode != "startup" && mode != "menu" && mode != "flight") || (mode == "flight" && Scenes.Find(aircraft) == null)) {
			Console.Error.WriteLine(USAGE);
			return 2;
		}
		// Must run before LoadLevel because it registers the levels; with no valid aircraft the
		// flight level is simply not registered.
		Scenes.Setup(aircraft, input);
		Application.LoadLevel(mode == "startup" ? Scenes.STARTUP : mode == "menu" ? Scenes.MENU : Scenes.FLIGHT);
		Host.Step();
		Console.WriteLine("Commands: run SECONDS | status | axis NAME VALUE | key NAME | touch X Y PHASE [FINGER] | tilt X Y Z | send OBJECT METHOD [ARG] | level NAME | quit");
		// Ends on a quit request from the game, at end of input or on a quit command.
		while (!Host.QuitRequested) {
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null || line.Trim() == "quit") break;
			// A failing command, such as one missing words or holding an unparsable number, only
			// prints its message and the prompt returns.
			try {
				Execute(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}

	/// <summary>
	/// Invariant culture, so a value like 0.5 parses the same whatever the machine's locale.
	/// </summary>
	static float F(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Execute(string[] w) {
		if (w.Length == 0) return;
		switch (w[0]) {
		case "run":
			Host.Run(F(w[1]));
			break;
		case "status":
			Console.Write(Status());
			break;
		case "axis":
			Host.SetAxis(w[1], F(w[2]));
			break;
		case "key":
			// Key names are case-insensitive enum names, so 'key space' gives KeyCode.Space.
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			break;
		case "touch":
			// The finger is the optional fifth word and defaults to 0; the phase is a TouchPhase
			// name such as Began.
			Host.Touch(w.Length > 4 ? int.Parse(w[4]) : 0, new Vector2(F(w[1]), F(w[2])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true));
			break;
		case "tilt":
			Host.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3])));
			break;
		case "send":
			// Unity names instantiated copies with a '(Clone)' suffix, so 'send Aircraft ...' also
			// reaches the spawned aircraft.
			GameObject target = GameObject.Find(w[1]) ?? GameObject.Find(w[1] + "(Clone)");
			if (target == null) throw new ArgumentException("no object " + w[1]);
			// With a fourth word the text is converted to the receiving method's parameter type;
			// without one the message carries no argument.
			if (w.Length > 3) target.SendMessage(w[2], Argument(target, w[2], w[3]));
			else target.SendMessage(w[2]);
			break;
		case "level":
			Application.LoadLevel(w[1]);
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	/// <summary>
	/// The text as the type the receiving method takes, as a UI control's own value would be.
	/// </summary>
	static object Argument(GameObject target, string method, string text) {
		// Searches the components in GetComponents order and stops at the first instance method
		// with the wanted name and one parameter, so '0.25' sent to a method taking float arrives
		// as 0.25f; with no such method the raw string is passed.
		foreach (Component c in target.GetComponents<Component>()) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name == method && m.GetParameters().Length == 1) {
					return Convert.ChangeType(text, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Null when no object has that name or the object lacks a T.
	/// </summary>
	static T Get<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go != null ? go.GetComponent<T>() : null;
	}

	/// <summary>
	/// One block: the aircraft's state as the flight model reports it, the camera, the cockpit and
	/// the scene around it.
	/// </summary>
	public static string Status() {
		StringBuilder s = new StringBuilder();
		// Numeric formats use invariant culture so decimals print with a point on any locale.
		s.AppendFormat(CultureInfo.InvariantCulture, "time {0:F2}\n", Time.time);
		GameObject aircraft = GameObject.Find("Aircraft(Clone)");
		AircraftCore core = aircraft != null ? aircraft.GetComponent<AircraftCore>() : null;
		// The flight section appears only once the spawned aircraft exists and its core has a
		// location.
		if (core != null && core.location != null) {
			// Height above ground in feet and airspeed in knots, taken from the flight model's
			// values.
			s.AppendFormat(CultureInfo.InvariantCulture, "aircraft {0} agl {1:F1} ft airspeed {2:F1} kts\n", aircraft.transform.position, core.location.HAglFt, core.velocity.VcKts);
			s.AppendFormat(CultureInfo.InvariantCulture, "heading {0:F1} pitch {1:F1} roll {2:F1}\n", core.attitude.HeadingTrueRad * DEG, core.attitude.PitchRad * DEG, core.attitude.RollRad * DEG);
			s.AppendFormat(CultureInfo.InvariantCulture, "gear {0:F2} wow {1}\n", core.gear.GearPosNorm, core.gear.GearWow);
			for (int i = 0; i < core.engineCount; i++) {
				Engine e = core.propulsion.GetEngine(i);
				// Piston engines report propeller RPM and the rest N1; an engine that is neither
				// piston nor turbine is read as a turboprop.
				float speed = e is PistonEngine ? ((PistonEngine)e).PropellerRPM : e is TurbineEngine ? ((TurbineEngine)e).N1 : ((TurboPropEngine)e).N1;
				s.AppendFormat(CultureInfo.InvariantCulture, "engine{0} {1} {2:F0} thrust {3:F0} lbs\n", i, e is PistonEngine ? "rpm" : "n1", speed, e.ThrustLbs);
			}
			s.AppendFormat(CultureInfo.InvariantCulture, "fuel {0:F0} lbs\n", core.propulsion.TotalFuelLbs);
			CrashDetect c = core.crashDetect;
			// Only flags are printed here, so no culture is given.
			s.AppendFormat("stall {0} impact {1} over10g {2} over20g {3} over40g {4} gearbreak {5} crashed {6} hold {7}\n", c.StallWarning, c.Impact, c.Over10G, c.Over20G, c.Over40G, c.GearBreak, c.Crashed, core.SimulationHold);
		}
		// Each camera is listed only if present: the chase camera exists in the menu and flight
		// levels, the orbit camera only in the menu.
		foreach (string name in new string[] { "ChaseCam", "MenuCamera" }) {
			GameObject cam = GameObject.Find(name);
			if (cam != null) s.AppendFormat("{0} {1} looking {2}\n", name, cam.transform.position, cam.transform.rotation.eulerAngles);
		}
		GameObject ui = GameObject.Find("CockpitUI(Clone)");
		if (ui != null) {
			foreach (Gauge g in ui.GetComponentsInChildren<Gauge>()) {
				s.AppendFormat(CultureInfo.InvariantCulture, "{0} needle {1:F1}\n", g.name, g.needle.localRotation.eulerAngles.z);
			}
			// Takes the first gear indicator and the first flying stick, so the cockpit must hold
			// at least one of each, as CockpitPrefab builds.
			s.AppendFormat(CultureInfo.InvariantCulture, "gear bar {0:F2}\n", ui.GetComponentsInChildren<GearProgressIndicator>()[0].gearProgressBar.sliderValue);
			FlyingStick stick = ui.GetComponentsInChildren<FlyingStick>()[0];
			s.AppendFormat(CultureInfo.InvariantCulture, "stick {0} outline {1:F2}\n", stick.transform.localRotation.eulerAngles, stick.outlineRenderer.sharedMaterial.GetFloat("_Intensity"));
		}
		// Counts Cloud-tagged objects and then lists each Tile-tagged zone with its position,
		// showing which terrain tiles are currently present.
		s.AppendFormat("clouds shown {0}\n", GameObject.FindGameObjectsWithTag("Cloud").Length);
		s.Append("tiles");
		foreach (GameObject tile in GameObject.FindGameObjectsWithTag("Tile")) {
			s.Append(" " + tile.name + "@" + tile.transform.position);
		}
		s.Append("\n");
		// Menu option lists, each printed as comma-separated items or 'none' when its items are
		// null.
		foreach (UIPopupList list in new UIPopupList[] { Get<UIPopupList>("QualityOptions"), Get<UIPopupList>("InputOptions") }) {
			if (list != null) s.AppendFormat("{0} {1}\n", list.name, list.items == null ? "none" : string.Join(",", list.items.ToArray()));
		}
		// The menu's saved sensitivity slider if present, otherwise the flight level's spring
		// slider.
		UISlider slider = Get<UISlider>("SensitivitySlider") ?? Get<UISlider>("SpringSlider");
		if (slider != null) s.AppendFormat(CultureInfo.InvariantCulture, "{0} {1:F3}\n", slider.name, slider.sliderValue);
		// Only the flight level creates GameController and only the startup level creates
		// StartupChecks, so each line appears in its own level.
		GameObject loading = GameObject.Find("GameController");
		if (loading != null) {
			s.AppendFormat("loading screen {0}\n", loading.GetComponent<GameController>().loadingScreen.activeSelf);
		}
		GameObject checks = GameObject.Find("StartupChecks");
		if (checks != null) {
			s.AppendFormat("message \"{0}\"\n", checks.GetComponent<StartupChecks>().messageLabel.text);
		}
		return s.ToString();
	}
}
