/*
 * Engine subclass for turboprop engines that reads propeller, fuel and turbine values. The
 * constructor appends each value's name to the base engine path. UpdateEngineOutputs refreshes all
 * of them each time the base UpdateOutputs runs. Flag values are read with GetBoolean, so anything
 * above 0.5 counts as true. All other values are cast to float. InjectionCmd is the only writable
 * value here, and its setter queues a bool for the next UpdateInputs.
 */
using UnityEngine;

public class TurboPropEngine : Engine
{
	readonly string ENGINE_RPM;
	readonly string ADVANCE_RATIO;
	readonly string BLADE_ANGLE;
	readonly string THRUST_COEFFICIENT;
	readonly string PROPELLER_RPM;
	readonly string HELICAL_TIP_MACH;
	readonly string CONSTANT_SPEED_MODE;
	readonly string PROP_INDUCED_VELOCITY_FPS;
	readonly string FUEL_FLOW_RATE_GPH;
	readonly string FUEL_USED_LBS;
	readonly string IDLETHRUST;
	readonly string MILTHRUST;
	readonly string N1_PROP;
	readonly string N2_PROP;
	readonly string INJECTION_CMD;
	readonly string SEIZED;
	readonly string STALLED;
	readonly string BLEED_FACTOR;
	
	float engineRPM;
	float advanceRatio;
	float bladeAngle;
	float thrustCoefficient;
	float propellerRPM;
	float helicalTipMach;
	/// <summary>
	/// The four bool fields hold GetBoolean results, not raw doubles; 0.5 itself reads as false.
	/// </summary>
	bool constantSpeedMode;
	float propInducedVelocityFps;
	float fuelFlowRateGph;
	float fuelUsedLbs;
	float idleThrust;
	float milThrust;
	float n1;
	float n2;
	bool injectionCmd;
	bool seized;
	bool stalled;
	float bleedFactor;
	
	
	/// <summary>
	/// For engine 0 these give paths such as "propulsion/engine[0]/engine-rpm" and
	/// "propulsion/engine[0]/IdleThrust". The path strings are case-sensitive as written.
	/// </summary>
	public TurboPropEngine(int engineNumber) : base(engineNumber)
	{
		ENGINE_RPM = ENGINEUNIT + "/engine-rpm";
		ADVANCE_RATIO = ENGINEUNIT + "/advance-ratio";
		BLADE_ANGLE = ENGINEUNIT + "/blade-angle";
		THRUST_COEFFICIENT = ENGINEUNIT + "/thrust-coefficient";
		PROPELLER_RPM = ENGINEUNIT + "/propeller-rpm";
		HELICAL_TIP_MACH = ENGINEUNIT + "/helical-tip-Mach";
		CONSTANT_SPEED_MODE = ENGINEUNIT + "/constant-speed-mode";
		PROP_INDUCED_VELOCITY_FPS = ENGINEUNIT + "/prop-induced-velocity_fps";
		FUEL_FLOW_RATE_GPH = ENGINEUNIT + "/fuel-flow-rate-gph";
		FUEL_USED_LBS = ENGINEUNIT + "/fuel-used-lbs";
		IDLETHRUST = ENGINEUNIT + "/IdleThrust";
		MILTHRUST = ENGINEUNIT + "/MilThrust";
		N1_PROP = ENGINEUNIT + "/n1";
		N2_PROP = ENGINEUNIT + "/n2";
		INJECTION_CMD = ENGINEUNIT + "/injection_cmd";
		SEIZED = ENGINEUNIT + "/seized";
		STALLED = ENGINEUNIT + "/stalled";		
		BLEED_FACTOR = ENGINEUNIT + "/bleed-factor";
	}

	protected override void UpdateEngineOutputs()
	{
		engineRPM = GetFloat(ENGINE_RPM);
		advanceRatio = GetFloat(ADVANCE_RATIO);
		bladeAngle = GetFloat(BLADE_ANGLE);
		thrustCoefficient = GetFloat(THRUST_COEFFICIENT);
		propellerRPM = GetFloat(PROPELLER_RPM);
		helicalTipMach = GetFloat(HELICAL_TIP_MACH);
		// Converted with the 0.5 threshold, so 1.0 gives true and 0.0 gives false.
		constantSpeedMode = GetBoolean(CONSTANT_SPEED_MODE);
		propInducedVelocityFps = GetFloat(PROP_INDUCED_VELOCITY_FPS);
		fuelFlowRateGph = GetFloat(FUEL_FLOW_RATE_GPH);
		fuelUsedLbs = GetFloat(FUEL_USED_LBS);
		idleThrust = GetFloat(IDLETHRUST);
		milThrust = GetFloat(MILTHRUST);
		n1 = GetFloat(N1_PROP);
		n2 = GetFloat(N2_PROP);
		// The sim's value replaces whatever the InjectionCmd setter cached, so the getter reflects
		// this read after each update.
		injectionCmd = GetBoolean(INJECTION_CMD);
		seized = GetBoolean(SEIZED);
		stalled = GetBoolean(STALLED);
		// The last read of the update; the order of reads has no effect here, since each one only
		// sets its own field.
		bleedFactor = GetFloat(BLEED_FACTOR);
	}

	
	public float EngineRPM
	{
		get {
			return engineRPM;
		}
	}

	public float AdvanceRatio
	{
		get {
			return advanceRatio;
		}
	}
	
	public float BladeAngle
	{
		get {
			return bladeAngle;
		}
	}

	public float ThrustCoefficient
	{
		get {
			return thrustCoefficient;
		}
	}
	
	public float PropellerRPM
	{
		get {
			return propellerRPM;
		}
	}

	public float HelicalTipMach
	{
		get {
			return helicalTipMach;
		}
	}

	public bool ConstantSpeedMode
	{
		get {
			return constantSpeedMode;
		}
	}

	public float PropInducedVelocityFps
	{
		get {
			return propInducedVelocityFps;
		}
	}

	public float FuelFlowRateGph
	{
		get {
			return fuelFlowRateGph;
		}
	}

	public float FuelUsedLbs
	{
		get {
			return fuelUsedLbs;
		}
	}

	public float IdleThrust
	{
		get {
			return idleThrust;
		}
	}

	public float MilThrust
	{
		get {
			return milThrust;
		}
	}

	public float N1
	{
		get {
			return n1;
		}
	}

	public float N2
	{
		get {
			return n2;
		}
	}

	public bool InjectionCmd
	{
		get {
			return injectionCmd;
		}
		// The queued bool reaches the sim through SetBoolean as 1.0 for true or 0.0 for false.
		set {
			injectionCmd = value;
			AddInput(INJECTION_CMD, value);
		}
	}

	public bool Seized
	{
		get {
			return seized;
		}
	}
	
	public bool Stalled
	{
		get {
			return stalled;
		}
	}
	
	/// <summary>
	/// Read-only; it holds the bleed factor as of the last UpdateEngineOutputs call.
	/// </summary>
	public float BleedFactor
	{
		get {
			return bleedFactor;
		}
	}

}
