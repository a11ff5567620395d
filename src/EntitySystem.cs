using UnityEngine;

/// <summary>
/// A part of an entity that the entity initializes after its own Initialize.
/// </summary>
public abstract class EntitySystem : MonoBehaviour {
	public bool initialized;

	public virtual void Initialize() {
	}
}
