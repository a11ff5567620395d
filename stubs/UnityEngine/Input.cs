// Stand-in for the Unity 4 engine (UnityEngine): input (axes, keys, touches, tilt) as the host
// sets it, the screen, cameras and on-screen textures.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode {
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	public struct Touch {
		internal int id;
		internal Vector2 pos;
		internal Vector2 delta;
		internal TouchPhase touchPhase;

		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		public Vector2 deltaPosition { get { return delta; } }
		public TouchPhase phase { get { return touchPhase; } }
		/// <summary>
		/// Always 1 in this stub, whereas Unity counts quick repeated taps by the same finger.
		/// </summary>
		public int tapCount { get { return 1; } }
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly List<Touch> fingers = new List<Touch>();

		public static Vector3 acceleration { get; internal set; }

		/// <summary>
		/// An axis that was never set reads 0 here, whereas Unity throws an ArgumentException for
		/// an axis its input manager lacks.
		/// </summary>
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static int touchCount { get { return fingers.Count; } }

		public static Touch[] touches { get { return fingers.ToArray(); } }

		public static Touch GetTouch(int index) {
			return fingers[index];
		}

		internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase) {
			int i = fingers.FindIndex(t => t.id == fingerId);
			Touch touch = new Touch { id = fingerId, pos = position, touchPhase = phase };
			if (i < 0) fingers.Add(touch);
			else {
				touch.delta = position - fingers[i].pos;
				fingers[i] = touch;
			}
		}

		internal static void BeginFrame() {
			down.UnionWith(pressed);
			pressed.Clear();
		}

		/// <summary>
		/// Ended and Canceled fingers leave; the others rest as Stationary.
		/// </summary>
		internal static void EndFrame() {
			down.Clear();
			fingers.RemoveAll(t => t.touchPhase == TouchPhase.Ended || t.touchPhase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++) {
				fingers[i] = new Touch { id = fingers[i].id, pos = fingers[i].pos, touchPhase = TouchPhase.Stationary };
			}
		}

		internal static void Clear() {
			down.Clear();
			pressed.Clear();
			fingers.Clear();
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public sealed class Camera : Behaviour {
		Rect rect;
		bool rectSet;

		/// <summary>
		/// The whole screen until set.
		/// </summary>
		public Rect pixelRect {
			get { return rectSet ? rect : new Rect(0f, 0f, Screen.width, Screen.height); }
			set {
				rect = value;
				rectSet = true;
			}
		}

		/// <summary>
		/// The first enabled camera whose object is tagged "MainCamera".
		/// </summary>
		public static Camera mainCamera {
			get {
				foreach (Component c in Loop.components) {
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && cam.tag == "MainCamera" && cam.gameObject.activeInHierarchy && cam.gameObject.inScene) return cam;
				}
				return null;
			}
		}
	}

	public sealed class GUITexture : Behaviour {
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>
		/// Tests pixelInset alone, whereas Unity also offsets and scales the inset by the object's
		/// transform.
		/// </summary>
		public bool HitTest(Vector3 screenPosition) {
			return pixelInset.Contains(screenPosition);
		}
	}
}
