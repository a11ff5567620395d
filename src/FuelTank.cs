/*
 * Reads one fuel tank's contents from an indexed path built in the constructor; tank 2 reads
 * "propulsion/tank[2]/contents-lbs".
 */
using UnityEngine;


/// <summary>
/// Read-only Fuel Tank Properties
/// </summary>

public class FuelTank : SimSystem {
	private string CONTENTS_LBS;
	
	private int _tankNumber;
	private float _contentLbs;

	
	public FuelTank(int tankNumber) {
		_tankNumber = tankNumber;
		CONTENTS_LBS = "propulsion/tank[" + _tankNumber + "]/contents-lbs";
	}
	
	public float ContentLbs { 
		get { return _contentLbs; }
	}
	
	/**
	 * Public Methods
	 */

	public override void UpdateOutputs() {
		_contentLbs = GetFloat(CONTENTS_LBS);
	}
}
