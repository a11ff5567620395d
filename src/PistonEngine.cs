/*
 * Engine subclass for piston engines that adds propeller RPM and power, read from paths under the
 * engine unit. Base UpdateOutputs reads them through the UpdateEngineOutputs hook.
 */
using UnityEngine;

public class PistonEngine : Engine {
	private readonly string PROPELLER_RPM;
	private readonly string POWER_HP;
	
	private float _propellerRPM;
	private float _powerHP;
	
	public PistonEngine(int engineNumber) : base(engineNumber) {
		PROPELLER_RPM = ENGINEUNIT + "/propeller-rpm";
		POWER_HP = ENGINEUNIT + "/power-hp";
	}
	
	public float PropellerRPM {
		get {
			return _propellerRPM;
		}
	}

	public float PowerHP {
		get {
			return _powerHP;
		}
	}
	
	protected override void UpdateEngineOutputs() {
		_propellerRPM = GetFloat(PROPELLER_RPM);
		_powerHP = GetFloat(POWER_HP);
	}
}
