/*
 * Engine subclass for turbine engines that reads N1, N2, injection, seized and stalled values as
 * floats from paths under the engine unit. The InjectionCmd setter queues a float for the sim, but
 * the next UpdateEngineOutputs overwrites the cached value with what the sim reports.
 */
using UnityEngine;

public class TurbineEngine : Engine
{
	readonly string N1_PROP;
	readonly string N2_PROP;
	readonly string INJECTION_CMD;
	readonly string SEIZED;
	readonly string STALLED;

	float n1;
	float n2;
	float injectionCmd;
	float seized;
	float stalled;
	
	public TurbineEngine(int engineNumber) : base(engineNumber)
	{
		N1_PROP = ENGINEUNIT + "/n1";
		N2_PROP = ENGINEUNIT + "/n2";
		INJECTION_CMD = ENGINEUNIT + "/injection_cmd";

		SEIZED = ENGINEUNIT + "/seized";
		STALLED = ENGINEUNIT + "/stalled";
	}

	protected override void UpdateEngineOutputs()
	{
		n1 = GetFloat(N1_PROP);
		n2 = GetFloat(N2_PROP);
		// This read replaces any value stored by the InjectionCmd setter, so after an update the
		// getter shows the sim's value.
		injectionCmd = GetFloat(INJECTION_CMD);
		seized = GetFloat(SEIZED);
		stalled = GetFloat(STALLED);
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
	
	public float InjectionCmd
	{
		get {
			return injectionCmd;
		}
		set {
			injectionCmd = value;
			AddInput(INJECTION_CMD, value);
		}
	}
	
	public float Seized
	{
		get {
			return seized;
		}
	}
	
	public float Stalled
	{
		get {
			return stalled;
		}
	}
	
}
