/*
 * Drives a twin turbine propulsion model through timed coroutines. InitializeAircraftSpecifics
 * casts the aircraft's propulsion to TurbineClassPropulsion, which throws if it is another type,
 * and keeps it for the command methods. Starting engages the starter and engine effects, waits 0.5
 * s, then holds the cutoff command for 2 s; stopping sets cutoff, waits 1 s, then releases the
 * starter and stops the effects.
 */
using System.Collections;
using UnityEngine;

public class A320Controller : AircraftController {
    private TurbineClassPropulsion propulsion;
    
    public A320Controller() {}

    protected override void InitializeAircraftSpecifics() {
        propulsion = (TurbineClassPropulsion) aircraft.propulsion;
    }

    public override IEnumerator StartEngine(bool start) {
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
        aircraft.propulsion.GetEngine (0).ThrottleCmdNorm = throttle;
        aircraft.propulsion.GetEngine (1).ThrottleCmdNorm = throttle;
    }
}
