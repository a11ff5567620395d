/*
 * Specializes the aircraft controller for a turbine aircraft. InitializeAircraftSpecifics casts
 * the inherited propulsion to TurbineClassPropulsion, and that cast throws if the object is
 * another type. StartEngine and StopEngine are coroutines that switch the starter and cutoff
 * commands at timed steps and start or stop the engine effects when an effects object exists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// F16 Controller class.  Overrides engine startup, effects and flight controls
/// </summary>
public class F16Controller : AircraftController {
	TurbineClassPropulsion propulsion;

	protected override void InitializeAircraftSpecifics () {
		// Just change some types
		propulsion = (TurbineClassPropulsion) aircraft.propulsion;
		
	}
	
	public override IEnumerator StartEngine(bool start)	{
		propulsion.StarterCmd = true;

		if(effects != null) {
			effects.GetEngineEffects().StartEngines();
		}
		
		// Timing sequence: the starter turns on at once, cutoff turns on after 0.5 s, and cutoff
		// turns off 2 s after that.
		yield return new WaitForSeconds(0.5f);
		propulsion.CutoffCmd = true;
		
		yield return new WaitForSeconds(2.0f);
		propulsion.CutoffCmd = false;
	}

	IEnumerator StopEngine() {
		propulsion.CutoffCmd = true;
		
		yield return new WaitForSeconds(1.0f);
		propulsion.StarterCmd = false;
		if(effects != null) {
			effects.GetEngineEffects().StopEngines();
		}
	}
	
	/// <summary>
	/// Writes only engine 0's throttle, which is queued through AddInput.
	/// </summary>
	void SetThrottle(float throttle) {
		aircraft.propulsion.GetEngine(0).ThrottleCmdNorm = throttle;
	}

	
}
