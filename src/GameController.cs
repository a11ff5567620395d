using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the loading screen while any signaller is still loading.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController Instance;
	public GameObject loadingScreen;

	private readonly List<object> loading = new List<object>();

	void Awake() {
		Instance = this;
	}

	public void SignalLoading(object sender) {
		if (!loading.Contains(sender)) {
			loading.Add(sender);
		}
		loadingScreen.SetActive(true);
	}

	public void SignalLoadingDone(object sender) {
		loading.Remove(sender);
		loadingScreen.SetActive(loading.Count > 0);
	}
}
