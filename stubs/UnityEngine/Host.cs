// Stand-in for the Unity 4 engine (UnityEngine): the application (platform, data path, levels,
// quit, genuine check), player preferences, and Host, the few calls a host program uses to play
// Unity's part (Unity has no counterpart for them).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static string dataPath { get; internal set; }

		public static bool genuineCheckAvailable { get { return true; } }

		/// <summary>
		/// This stand-in is never a genuine build, so the check always fails.
		/// </summary>
		public static bool genuine { get { return false; } }

		/// <summary>
		/// At the start of the next frame the scene is destroyed and the level built.
		/// </summary>
		public static void LoadLevel(string name) {
			if (Known(name)) Loop.pendingLevel = name;
		}

		/// <summary>
		/// Builds the level into the scene now; the operation is already done.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			if (Known(name)) Loop.Build(name);
			return new AsyncOperation();
		}

		static bool Known(string name) {
			if (Loop.levels.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		public static void Quit() {
			Loop.quit = true;
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static float GetFloat(string key, float defaultValue) {
			float v;
			return floats.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			floats[key] = value;
		}
	}

	/// <summary>
	/// What a host program needs to play Unity's part: levels, prefabs, the loop and the device.
	/// </summary>
	public static class Host {
		/// <summary>
		/// Game time of one frame, in seconds.
		/// </summary>
		public static float frameTime = 0.02f;

		/// <summary>
		/// LoadLevel and LoadLevelAdditiveAsync run build; Awake and OnEnable of what it creates
		/// run, in creation order, when it returns. A name registered again is replaced.
		/// </summary>
		public static void RegisterLevel(string name, Action build) {
			Loop.levels[name] = build;
		}

		/// <summary>
		/// An object outside the scene, like a prefab asset: it and everything under it get no
		/// messages and are not found; Object.Instantiate makes live copies.
		/// </summary>
		public static GameObject CreatePrefab(string name) {
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>
		/// Destroys every scene object now, stops coroutines, drops a pending level load, clears
		/// touches and keys pressed, and sets time back to 0.
		/// </summary>
		public static void ResetScene() {
			Loop.Reset();
		}

		public static void Step() {
			Loop.Step(frameTime);
		}

		/// <summary>
		/// Frames until that much game time has passed or quit was requested.
		/// </summary>
		public static void Run(float seconds) {
			double end = Loop.Now + seconds;
			while (Loop.Now < end - 1e-6 && !Loop.quit) Step();
		}

		public static bool QuitRequested { get { return Loop.quit; } }

		public static void SetAxis(string name, float v) {
			Input.axes[name] = v;
		}

		/// <summary>
		/// GetKeyDown is true for the key during the next frame only.
		/// </summary>
		public static void PressKey(KeyCode k) {
			Input.pressed.Add(k);
		}

		/// <summary>
		/// Puts a finger on the screen or moves it; it stays until Ended or Canceled has been seen
		/// for one frame.
		/// </summary>
		public static void Touch(int fingerId, Vector2 position, TouchPhase phase) {
			Input.SetTouch(fingerId, position, phase);
		}

		public static void SetAcceleration(Vector3 a) {
			Input.acceleration = a;
		}

		public static void SetScreen(int w, int h) {
			Screen.width = w;
			Screen.height = h;
		}

		public static void SetPlatform(RuntimePlatform p) {
			Application.platform = p;
		}

		public static void SetDataPath(string path) {
			Application.dataPath = path;
		}
	}
}
