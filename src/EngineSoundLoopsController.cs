using UnityEngine;

/// <summary>
/// Plays the engine's sound loops, the audio sources on this object, together.
/// </summary>
public class EngineSoundLoopsController : MonoBehaviour {
	public void Play() {
		foreach (AudioSource loop in GetComponents<AudioSource>()) {
			loop.loop = true;
			loop.Play();
		}
	}

	public void Stop() {
		foreach (AudioSource loop in GetComponents<AudioSource>()) {
			loop.Stop();
		}
	}
}
