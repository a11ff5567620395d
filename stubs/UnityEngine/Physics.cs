// Stand-in for the Unity 4 engine (UnityEngine): terrain and the raycasts that hit it, rigidbodies.
// Each terrain is a flat surface at its height over its size from its position.
using System;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public static class Physics {
		/// <summary>
		/// Nearest hit within distance on an active terrain whose layer is in the mask.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 d = direction.normalized;
			foreach (Component c in Loop.components) {
				Terrain t = c as Terrain;
				if (t == null || t.terrainData == null || !t.enabled || (layerMask & (1 << t.gameObject.layer)) == 0) continue;
				if (!t.gameObject.activeInHierarchy || !t.gameObject.inScene || Math.Abs(d.y) < 1e-9f) continue;
				Vector3 p = t.transform.position;
				Vector3 size = t.terrainData.size;
				float along = (p.y - origin.y) / d.y;
				if (along < 0f || along > distance || (hit && along >= hitInfo.distance)) continue;
				Vector3 point = origin + d * along;
				if (point.x < p.x || point.x > p.x + size.x || point.z < p.z || point.z > p.z + size.z) continue;
				hitInfo = new RaycastHit { point = new Vector3(point.x, p.y, point.z), distance = along, normal = Vector3.up };
				hit = true;
			}
			return hit;
		}
	}

	public sealed class TerrainData : Object {
		public Vector3 size { get; set; }
	}

	public sealed class Terrain : Behaviour {
		public TerrainData terrainData { get; set; }
		public int heightmapMaximumLOD { get; set; }
		public float basemapDistance { get; set; }
		public Terrain leftNeighbor { get; private set; }
		public Terrain topNeighbor { get; private set; }
		public Terrain rightNeighbor { get; private set; }
		public Terrain bottomNeighbor { get; private set; }

		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) {
			leftNeighbor = left;
			topNeighbor = top;
			rightNeighbor = right;
			bottomNeighbor = bottom;
		}
	}

	public sealed class Rigidbody : Component {
		public bool isKinematic { get; set; }
	}
}
