using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scene object with a lifecycle: it starts itself, initializes the systems registered with it
/// (its own child systems and any registered during Initialize), and terminates when destroyed.
/// </summary>
public abstract class Entity : MonoBehaviour {
	public bool paused;

	private readonly List<EntitySystem> entitySystems = new List<EntitySystem>();

	private void Start() {
		Initialize();
		foreach (EntitySystem es in GetComponentsInChildren<EntitySystem>()) {
			RegisterEntitySystem(es);
		}
		foreach (EntitySystem es in entitySystems) {
			es.Initialize();
			es.initialized = true;
		}
	}

	private void OnDestroy() {
		Terminate();
	}

	protected abstract void Initialize();

	protected virtual void Pause() {
	}

	protected virtual void Resume() {
	}

	protected virtual void Terminate() {
	}

	public void PauseEntity() {
		paused = true;
		Pause();
	}

	public void RegisterEntitySystem(EntitySystem system) {
		if (!entitySystems.Contains(system)) {
			entitySystems.Add(system);
		}
	}
}
