/*
 * Plays crash sounds at this object's position and switches a ParticleEmitter used as smoke. Start
 * turns smoke off; TriggerCrash plays the explosion and enables smoke only for GROUND_CRASH, so
 * the other crash types produce nothing here.
 */
using UnityEngine;

public class CrashEffects : SystemEffects {
    public AudioClip explosion;
    public AudioClip lowImpact;
    public AudioClip highImpact;
    public ParticleEmitter crashSmoke;

    private void Start () {
        SetCrashSmoke (false);
    }

    public void TriggerCrash (CrashType crashType) {
        if(crashType == CrashType.GROUND_CRASH) {
            AudioSource.PlayClipAtPoint (explosion, transform.position);
            SetCrashSmoke (true);
        }
    }

    public void TriggerLowImpact () {
        AudioSource.PlayClipAtPoint (lowImpact, transform.position);
    }

    public void TriggerHighImpact () {
        AudioSource.PlayClipAtPoint (highImpact, transform.position);
    }

    private void SetCrashSmoke (bool val) {
        // Smoke is optional; with no emitter assigned the call does nothing.
        if (crashSmoke) {
            crashSmoke.emit = val;
        }
    }

    public enum CrashType {
        GROUND_CRASH = 0,
        AERIAL_EXPLOSION = 1,
        AERIAL_FAILURE = 2,
        AERIAL_FIREBALL = 3
    }
}
