/*
 * Reads one landing gear unit's weight-on-wheels flag, z position and wheel speed. The paths are
 * built once from the gear index, for example "gear/unit[0]/WOW", and are refreshed on each
 * UpdateOutputs call.
 */
using UnityEngine;

/// <summary>
/// Read-only Gear Unit
/// </summary>
/// 
public class LandingGearUnit : SimSystem {
	private string GEARUNIT;
	private string WOW;
	private string ZPOSITION;
	private string WHEELSPEEDFPS;
	
	private int _gearNumber;
	private bool _wow;
	private float _zPosition;
	private float _wheelSpeedFps;
	
	
	public LandingGearUnit(int gearNumber) {
		_gearNumber = gearNumber;
		GEARUNIT="gear/unit[" + _gearNumber + "]";
		WOW = GEARUNIT + "/WOW";
		ZPOSITION = GEARUNIT + "/z-position";
		WHEELSPEEDFPS = GEARUNIT + "/wheel-speed-fps";		
	}

	
	public bool Wow {
		get { return _wow; }
	}

	public float ZPosition {
		get { return _zPosition; }
	}
	
	public float WheelSpeedFps {
		get { return _wheelSpeedFps; }
	}
	
	

	/**
	 * Public Methods
	 */
	
	public override void UpdateOutputs() {
		// GetBoolean treats any value above 0.5 as true, so 1.0 gives true and 0.0 gives false.
		_wow = GetBoolean(WOW);
		_zPosition = GetFloat(ZPOSITION);
		_wheelSpeedFps = GetFloat(WHEELSPEEDFPS);
		
	}
	
}
