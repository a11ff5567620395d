/// <summary>
/// Propulsion class specific to Turbine engines
/// </summary>

using UnityEngine;

/// <summary>
/// Propulsion subclass adding a fuel cutoff flag. The setter caches the flag and queues it, and the
/// sim receives it as 1.0 or 0.0.
/// </summary>
public class TurbineClassPropulsion : Propulsion {
	
	const string CUTOFF_CMD = "propulsion/cutoff_cmd";
	
	bool cutoffCmd;
	
	public TurbineClassPropulsion(EngineType engType, uint nEngines, uint nTanks) : base(engType, nEngines, nTanks) {
	}
	

	public bool CutoffCmd
	{
		get {
			return cutoffCmd;
		}
		set {
			cutoffCmd = value;
			AddInput(CUTOFF_CMD, value);
		}
	}
}
