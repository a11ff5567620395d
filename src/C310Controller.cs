/*
 * Controls a twin piston engine through the stored PistonClassPropulsion, either both engines
 * together or one at a time. InitializeAircraftSpecifics casts and keeps the propulsion and zeroes
 * both engines' mixture and advance. StartEngine changes both mixtures around the propulsion-wide
 * magneto and starter commands and drives the engine effects, while StartEngine0 and StartEngine1
 * set ActiveEngine before touching one engine and wait only 0.1 s.
 */
using System.Collections;
using UnityEngine;

public class C310Controller : AircraftController {
    private PistonClassPropulsion propulsion;
    
    public C310Controller() {}

    protected override void InitializeAircraftSpecifics() {
        propulsion = (PistonClassPropulsion) aircraft.propulsion;
        // Both engines begin with mixture and advance at zero until a start command raises them.
        propulsion.GetEngine(0).MixtureCmdNorm = 0f;
        propulsion.GetEngine(1).MixtureCmdNorm = 0f;
        propulsion.GetEngine(0).AdvanceCmdNorm = 0f;
        propulsion.GetEngine(1).AdvanceCmdNorm = 0f;
    }

    public override IEnumerator StartEngine(bool start) {
        if (start) {
            propulsion.GetEngine(0).MixtureCmdNorm = 0.95f;
            propulsion.GetEngine(0).AdvanceCmdNorm = 1;
            propulsion.GetEngine(1).MixtureCmdNorm = 0.95f;
            propulsion.GetEngine(1).AdvanceCmdNorm = 1;
            // MagnetoCmd and StarterCmd are written on the propulsion object, not on either
            // engine.
            propulsion.MagnetoCmd=3;
            yield return new WaitForSeconds (0.5f);
            propulsion.StarterCmd = true;
            if (effects != null) {
                effects.GetEngineEffects ().StartEngines ();
            }
        }
        else {
            propulsion.GetEngine(0).MixtureCmdNorm = 0f;
            propulsion.GetEngine(1).MixtureCmdNorm = 0f;
            yield return new WaitForSeconds (0.5f);
            propulsion.StarterCmd = false;
            if (effects != null) {
                effects.GetEngineEffects ().StopEngines ();
            }
        }
    }

    public IEnumerator StartEngine0(bool start) {
        // ActiveEngine is written before any other command, so it is already set when the starter
        // engages 0.1 s later.
        propulsion.ActiveEngine = 0;
        if (start) {
            propulsion.GetEngine(0).MixtureCmdNorm = 0.95f;
            propulsion.GetEngine(0).AdvanceCmdNorm = 1;
            propulsion.MagnetoCmd=3;
            yield return new WaitForSeconds (0.1f);
            propulsion.StarterCmd = true;
            if (effects != null) {
                effects.GetEngineEffects ().StartEngines ();
            }
        }
        else {
            // Stopping one engine releases the starter but, unlike StartEngine(false), leaves the
            // engine effects running.
            propulsion.GetEngine(0).MixtureCmdNorm = 0f;
            yield return new WaitForSeconds (0.1f);
            propulsion.StarterCmd = false;
        }
    }

    public IEnumerator StartEngine1(bool start) {
        propulsion.ActiveEngine = 1;
        if (start) {
            propulsion.GetEngine(1).MixtureCmdNorm = 0.95f;
            propulsion.GetEngine(1).AdvanceCmdNorm = 1;
            propulsion.MagnetoCmd=3;
            yield return new WaitForSeconds (0.1f);
            propulsion.StarterCmd = true;
            if (effects != null) {
                effects.GetEngineEffects ().StartEngines ();
            }
        }
        else {
            propulsion.GetEngine(1).MixtureCmdNorm = 0f;
            yield return new WaitForSeconds (0.1f);
            propulsion.StarterCmd = false;
        }
    }

    /// <summary>
    /// SetThrottle writes both engines; SetThrottle0 and SetThrottle1 each write one.
    /// </summary>
    private void SetThrottle(float throttle) {
        aircraft.propulsion.GetEngine (0).ThrottleCmdNorm = throttle;
        aircraft.propulsion.GetEngine (1).ThrottleCmdNorm = throttle;
    }

    private void SetThrottle0(float throttle) {
        aircraft.propulsion.GetEngine (0).ThrottleCmdNorm = throttle;
    }

    private void SetThrottle1(float throttle) {
        aircraft.propulsion.GetEngine (1).ThrottleCmdNorm = throttle;
    }
}
