using UnityEngine;

/// <summary>
/// The controller of the loaded level.
/// </summary>
public class LevelController : MonoBehaviour {
	public static LevelController Instance;

	void Awake() {
		Instance = this;
	}
}
