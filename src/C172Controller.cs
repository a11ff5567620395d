/*
 * Starts and stops a single piston engine with timed coroutine steps on the stored
 * PistonClassPropulsion. Starting sets mixture 0.95, full advance and magneto command 3, waits 0.5
 * s, then engages the starter and engine effects; stopping cuts the mixture to 0, waits 0.5 s,
 * then releases the starter and stops the effects.
 */
using System.Collections;
using UnityEngine;

public sealed class C172Controller : AircraftController {
    private PistonClassPropulsion propulsion;
    
    public C172Controller() {}

    protected override void InitializeAircraftSpecifics() {
        propulsion = (PistonClassPropulsion) aircraft.propulsion;
    }

    public override IEnumerator StartEngine(bool start) {
        if (start) {
            propulsion.GetEngine(0).MixtureCmdNorm = 0.95f;
            propulsion.GetEngine(0).AdvanceCmdNorm = 1;
            propulsion.MagnetoCmd=3;
            yield return new WaitForSeconds (0.5f);
            propulsion.StarterCmd = true;
            if (effects != null) {
                effects.GetEngineEffects ().StartEngines ();
            }
        }
        else {
            propulsion.GetEngine(0).MixtureCmdNorm = 0f;
            yield return new WaitForSeconds (0.5f);
            propulsion.StarterCmd = false;
            if (effects != null) {
                effects.GetEngineEffects ().StopEngines ();
            }
        }
    }

    private void SetThrottle(float throttle) {
        aircraft.propulsion.GetEngine (0).ThrottleCmdNorm = throttle;
    }
}
