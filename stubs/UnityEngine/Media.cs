// Stand-in for the Unity 4 engine (UnityEngine): sound, particles, animator, materials, renderers
// and meshes. Nothing is played or drawn; what the game set stays readable.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class AudioClip : Object {
	}

	public sealed class AudioSource : Behaviour {
		/// <summary>
		/// Every clip given to PlayClipAtPoint, in order.
		/// </summary>
		public static readonly List<AudioClip> playedClips = new List<AudioClip>();

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			playedClips.Add(clip);
		}
	}

	public sealed class ParticleSystem : Component {
		public float startLifetime { get; set; }
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren) {
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.isPlaying = true;
		}

		public void Stop(bool withChildren) {
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.isPlaying = false;
		}
	}

	public sealed class ParticleEmitter : Component {
		public bool emit { get; set; }
	}

	public sealed class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}
	}

	public sealed class Material : Object {
		readonly Dictionary<string, float> floats;
		readonly Dictionary<string, Color> colors;
		/// <summary>
		/// The renderer this copy was made for by Renderer.material.
		/// </summary>
		internal Renderer owner;

		public Material() {
			floats = new Dictionary<string, float>();
			colors = new Dictionary<string, Color>();
		}

		internal Material(Material source) {
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetFloat(string propertyName, float value) {
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName) {
			float v;
			return floats.TryGetValue(propertyName, out v) ? v : 0f;
		}

		public void SetColor(string propertyName, Color color) {
			colors[propertyName] = color;
		}

		public Color GetColor(string propertyName) {
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}
	}

	public class Renderer : Component {
		Material mat;

		/// <summary>
		/// This renderer's own copy of its material, made on first get as Unity does.
		/// </summary>
		public Material material {
			get {
				if (mat != null && mat.owner != this) mat = new Material(mat) { owner = this };
				return mat;
			}
			set { mat = value; }
		}

		public Material sharedMaterial {
			get { return mat; }
			set { mat = value; }
		}
	}

	public sealed class MeshRenderer : Renderer {
	}

	public sealed class MeshFilter : Component {
		public Mesh mesh { get; set; }
	}

	public sealed class Mesh : Object {
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Vector2[] uv2 { get; set; }
		public int[] triangles { get; set; }

		/// <summary>
		/// Nothing reads normals here, so there is nothing to recompute.
		/// </summary>
		public void RecalculateNormals() {
		}
	}

	public static class Gizmos {
		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}
}
