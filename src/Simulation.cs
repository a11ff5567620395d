using UnityEngine;

/// <summary>
/// Specific Vehicles control Scenario and Simulation
/// Start Argument.
/// </summary>
public class Simulation : SimInputSystem {
	/**
	 *  Constants
	 */
	private const string DO_SIMPLE_TRIM = "simulation/do_simple_trim";
	private const string RESET = "simulation/reset";
	private const string TERMINATE = "simulation/terminate";

	public Simulation () {
	}
	
	/**
	 * SimInput abstract class
	 */
	public override void UpdateOutputs () {

	}

	/**
	 * External Controls
	 */
	

	public void DoSimpleTrim() {
		// Only ever queues true. Nothing here sets the flag back to false.
		AddInput(DO_SIMPLE_TRIM, true);
	}
		
	public void Reset() {
		AddInput(RESET, true);
	}
	
	public void Terminate() {
		AddInput(TERMINATE, true);
	}
}
