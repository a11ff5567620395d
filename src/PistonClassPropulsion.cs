/*
 * Propulsion subclass that adds an integer magneto command, cached locally and queued through
 * AddInput.
 */
using UnityEngine;

public class PistonClassPropulsion : Propulsion {
	private const string MAGNETO_CMD = "propulsion/magneto_cmd";

	private int _magnetoCmd;

	
	public PistonClassPropulsion(EngineType engType, uint nEngines, uint nTanks) : base(engType, nEngines, nTanks) {
	}


	/** 
	 * Write Properties
	 */

	public int MagnetoCmd {
		get {
			return _magnetoCmd;
		}
		set {
			_magnetoCmd = value;
			AddInput(MAGNETO_CMD, value);
		}
	}
}
