/*
 * Starts or stops every assigned engine sound loop and jet flame in one call. Sounds are handled
 * before flames, and an empty array simply skips that group.
 */
using UnityEngine;

public class EngineEffects : SystemEffects {
    public EngineSoundLoopsController[] engineSounds;
    public ParticleJetFlame[] jetFlames;

    public void StartEngines () {
        foreach (EngineSoundLoopsController engineSound in engineSounds) {
            engineSound.Play ();
        }
        foreach (ParticleJetFlame jetFlame in jetFlames) {
            jetFlame.Play ();
        }
    }

    public void StopEngines () {
        foreach (EngineSoundLoopsController engineSound in engineSounds) {
            engineSound.Stop ();
        }
        foreach (ParticleJetFlame jetFlame in jetFlames) {
            jetFlame.Stop ();
        }
    }
}
