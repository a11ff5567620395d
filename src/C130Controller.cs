/*
 * Runs timed start and stop coroutines for a four-engine turbine propulsion model.
 * InitializeAircraftSpecifics casts the aircraft's propulsion to TurbineClassPropulsion, throwing
 * for any other type, and stores it for later commands. Starting engages the starter and effects,
 * waits 0.5 s, then holds cutoff for 2 s; stopping sets cutoff, waits 1 s, then drops the starter
 * and effects.
 */
using System.Collections;
using UnityEngine;

public sealed class C130Controller : AircraftController {
    private TurbineClassPropulsion propulsion;
    
    public C130Controller() {}

    protected override void InitializeAircraftSpecifics() {
        propulsion = (TurbineClassPropulsion) aircraft.propulsion;
    }

    public override IEnumerator StartEngine(bool start)
    {
        propulsion.StarterCmd = true;
        if (effects != null) {
            effects.GetEngineEffects ().StartEngines ();
        }
        yield return new WaitForSeconds (0.5f);
        propulsion.CutoffCmd = true;
        yield return new WaitForSeconds (2.0f);
        propulsion.CutoffCmd = false;
    }

    private IEnumerator StopEngine() {
        propulsion.CutoffCmd = true;
        yield return new WaitForSeconds (1.0f);
        propulsion.StarterCmd = false;
        if (effects != null) {
            effects.GetEngineEffects ().StopEngines ();
        }
    }

    private void SetThrottle(float throttle) {
        // Engines 0 through 3 all receive the same normalized throttle.
        aircraft.propulsion.GetEngine (0).ThrottleCmdNorm = throttle;
        aircraft.propulsion.GetEngine (1).ThrottleCmdNorm = throttle;
        aircraft.propulsion.GetEngine (2).ThrottleCmdNorm = throttle;
        aircraft.propulsion.GetEngine (3).ThrottleCmdNorm = throttle;
    }
}
