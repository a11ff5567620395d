// Stand-in for the Unity 4 engine (UnityEngine): the player loop. Messages found by reflection,
// coroutines, deferred destruction, level builds; Time, WaitForSeconds and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine("[Log] " + message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("[Error] " + message);
		}
	}

	/// <summary>
	/// The engine's state: scene objects, components, coroutines, time.
	/// </summary>
	internal static class Loop {
		internal const float FIXED_STEP = 0.02f;
		const double EPSILON = 1e-6;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static bool quit;

		static List<Component> deferred;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
		static double time, fixedTime;
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public int frame;
			public double until;
		}

		/// <summary>
		/// The method a message names on a MonoBehaviour type, private ones and base classes
		/// included: with an argument, one taking it (or none); without, one taking none.
		/// </summary>
		static MethodInfo Method(Type type, string name, bool hasArg, object arg) {
			Type argType = arg == null ? null : arg.GetType();
			var key = (type, name, argType, hasArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0) none = m;
					else if (hasArg && p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) found = m;
				}
				if (found == null) found = none;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls the message if the component has it; a returned IEnumerator runs as a coroutine.
		/// Exceptions are logged and the loop goes on, as in Unity.
		/// </summary>
		static bool Call(Component c, string name, bool hasArg = false, object arg = null) {
			MonoBehaviour b = c as MonoBehaviour;
			MethodInfo m = b == null ? null : Method(b.GetType(), name, hasArg, arg);
			if (m == null) return false;
			try {
				IEnumerator e = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null) as IEnumerator;
				if (e != null) StartCoroutine(b, e);
			}
			catch (TargetInvocationException ex) {
				Debug.LogError(ex.InnerException);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg) {
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray()) received |= Call(c, name, hasArg, arg);
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>
		/// Brings a component up to its object's state: Awake once, OnEnable when enabled. Deferred
		/// during a level build; nothing for prefabs or inactive objects.
		/// </summary>
		internal static void Wake(Component c) {
			if (c.destroyed || !c.go.activeInHierarchy || !c.go.inScene) return;
			if (!c.awoken && deferred != null) {
				if (!deferred.Contains(c)) deferred.Add(c);
				return;
			}
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
			Enable(c);
		}

		internal static void Enable(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || !b.enabled || !c.awoken || c.enabledCalled || c.destroyed || !c.go.activeInHierarchy) return;
			c.enabledCalled = true;
			Call(c, "OnEnable");
		}

		internal static void Disable(Component c) {
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			Call(c, "OnDisable");
		}

		/// <summary>
		/// Runs a level build; Awake and OnEnable of what it creates wait until it returns.
		/// </summary>
		internal static void Build(string name) {
			List<Component> outer = deferred;
			deferred = new List<Component>();
			try {
				levels[name]();
			}
			finally {
				List<Component> built = deferred;
				deferred = outer;
				foreach (Component c in built) Wake(c);
			}
		}

		/// <summary>
		/// Destroys now: OnDisable, then OnDestroy for what was awake, through the whole tree.
		/// </summary>
		internal static void Kill(Object o) {
			if (!o) return;
			GameObject g = o as GameObject;
			Component single = o as Component;
			if (single is Transform) return;
			List<Component> list = g != null ? g.Tree(false) : single != null ? new List<Component> { single } : new List<Component>();
			foreach (Component c in list) Disable(c);
			foreach (Component c in list) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			foreach (Component c in list) {
				c.destroyed = true;
				c.go.components.Remove(c);
				components.Remove(c);
				if (c is Transform) {
					objects.Remove(c.go);
					c.go.destroyed = true;
				}
			}
			if (g != null) g.transform.SetParent(null);
			o.destroyed = true;
		}

		internal static void KillScene() {
			foreach (GameObject g in objects.ToArray()) {
				if (g.transform.parent == null && g.inScene) Kill(g);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
		}

		/// <summary>
		/// Runs the routine to its next yield and notes what it waits for; a yielded IEnumerator
		/// runs at once as a nested routine.
		/// </summary>
		static void Advance(Routine r) {
			while (r.stack.Count > 0) {
				IEnumerator e = r.stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				}
				catch (Exception ex) {
					Debug.LogError(ex);
					routines.Remove(r);
					return;
				}
				if (!more) {
					r.stack.Pop();
					continue;
				}
				IEnumerator nested = e.Current as IEnumerator;
				if (nested != null) {
					r.stack.Push(nested);
					continue;
				}
				WaitForSeconds wait = e.Current as WaitForSeconds;
				r.frame = frame;
				r.until = wait != null ? time + wait.seconds : 0;
				return;
			}
			routines.Remove(r);
		}

		internal static void Step(float frameTime) {
			frame++;
			time += frameTime;
			Time.time = (float)time;
			Time.deltaTime = frameTime;
			Input.BeginFrame();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				KillScene();
				Build(level);
			}
			bool starting = true;
			while (starting) {
				starting = false;
				foreach (Component c in components.ToArray()) {
					if (c.started || !c.awoken || !Live(c)) continue;
					c.started = true;
					starting = true;
					Call(c, "Start");
				}
			}
			Time.deltaTime = FIXED_STEP;
			for (fixedTime += frameTime; fixedTime >= FIXED_STEP - EPSILON; fixedTime -= FIXED_STEP) Broadcast("FixedUpdate");
			Time.deltaTime = frameTime;
			Broadcast("Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && time >= r.until - EPSILON && routines.Contains(r)) Advance(r);
			}
			while (pendingDestroy.Count > 0) {
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				Kill(o);
			}
			Input.EndFrame();
		}

		static bool Live(Component c) {
			return c is MonoBehaviour && !c.destroyed && ((Behaviour)c).enabled && c.go.activeInHierarchy && c.go.inScene;
		}

		static void Broadcast(string message) {
			foreach (Component c in components.ToArray()) {
				if (c.started && Live(c)) Call(c, message);
			}
		}

		internal static double Now { get { return time; } }

		internal static void Reset() {
			KillScene();
			pendingDestroy.Clear();
			routines.Clear();
			pendingLevel = null;
			quit = false;
			time = fixedTime = 0;
			Time.time = 0;
			Input.Clear();
		}
	}
}
