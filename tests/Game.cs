using UnityEngine;
using Xunit;

// The game runs on one engine loop and one native flight model, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game's levels the way the start does and reaches into them.
/// </summary>
static class Game {
	/// <summary>
	/// Loads the flight level for the aircraft and runs until it has spawned and started.
	/// </summary>
	public static AircraftController Fly(string name, string input = "keyboard") {
		Load(Scenes.FLIGHT, name, input);
		for (int i = 0; i < 500 && GameObject.Find("Aircraft(Clone)") == null; i++) {
			Host.Step();
		}
		Host.Step();
		return GameObject.Find("Aircraft(Clone)").GetComponent<AircraftController>();
	}

	public static void Load(string level, string aircraft = "c172", string input = "keyboard") {
		Host.ResetScene();
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 0);
		Scenes.Setup(aircraft, input);
		Application.LoadLevel(level);
		Host.Step();
	}

	public static void Send(Component c, string method, object arg = null) {
		if (arg == null) c.SendMessage(method);
		else c.SendMessage(method, arg);
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Full throttle with the engine started, then back stick until airborne.
	/// </summary>
	public static void TakeOff(AircraftController c, float seconds) {
		Send(c, "StartEngine", true);
		Host.Run(3);
		Send(c, "SetThrottle", 1f);
		Host.SetAxis("Vertical", -1);
		Host.Run(seconds);
	}
}
