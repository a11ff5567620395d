/*
 * Owns the engines and fuel tanks and the aircraft-wide propulsion commands. The constructor
 * creates one engine per index through reflection, choosing the class that matches the EngineType
 * name, and one FuelTank per index. RegisterSystems adds this object, then each engine, then each
 * tank to a shared list, in that order. The command setters queue values with AddInput.
 * UpdateOutputs reads only the total fuel; engines and tanks update themselves as separate list
 * entries.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Base Propulsion Class
/// </summary>
public class Propulsion : SimInputSystem {

	/// <summary>
	/// Constants
	/// </summary>
	/// 
	public enum EngineType
	{
		PistonEngine = 0,
		TurbineEngine = 1,
		TurboPropEngine = 2,
		ElectricEngine = 3,
		RocketEngine = 4
	};

	private const string SET_RUNNING = "propulsion/set-running";
	private const string STARTER_CMD = "propulsion/starter_cmd";
	private const string ACTIVE_ENGINE = "propulsion/active_engine";
	private const string TOTAL_FUEL_LBS = "propulsion/total-fuel-lbs";
	private const string REFUEL = "propulsion/refuel";
	private const string FUEL_DUMP = "propulsion/fuel_dump";

	EngineType engineType;
	Engine[] engines;
	FuelTank[] tanks;

	bool _setRunning;
	bool _starterCmd;
	int _activeEngine;
	bool _refuel;
	bool _fuelDump;

	uint _numEngines;
	uint _numTanks;
	
	float _totalFuelLbs;

	
	public Propulsion(EngineType engType, uint nEngines, uint nTanks) {
		engineType = engType;
		_numEngines = nEngines;
		_numTanks = nTanks;
		
		// Looks up a class by the enum member's name, so TurbineEngine resolves to the
		// TurbineEngine class. If no class has that name, Type.GetType returns null and the first
		// CreateInstance call throws.
		Type etype = Type.GetType(engineType.ToString());
		
		engines = new Engine[_numEngines];
		tanks = new FuelTank[_numTanks];
		
		for(int i = 0; i < _numEngines; i++) {
			// Calls the chosen class's constructor that takes an int with the index i, so engines
			// get numbers 0 to nEngines-1; zero engines leaves an empty array.
			engines[i] = (Engine)Activator.CreateInstance(etype, i);
		}

		for(int i = 0; i < _numTanks; i++) {
			tanks[i] = new FuelTank(i);
		}
	}

	/// <summary>
	/// No bounds check: an index outside 0 to count-1 throws from the array access.
	/// </summary>
	public Engine GetEngine(int i) {
		return engines[i];
	}
	
	public FuelTank GetFuelTank(int i) {
		return tanks[i];
	}

	/// <summary>
	/// Each engine and tank adds itself through its own RegisterSystems, so the list holds all of
	/// them as separate systems.
	/// </summary>
	public override void RegisterSystems(ArrayList systemsList) {
		systemsList.Add(this);
		
		foreach(Engine e in engines) {
			e.RegisterSystems(systemsList);
		}
		
		foreach(FuelTank t in tanks) {
			t.RegisterSystems(systemsList);
		}
	}


	
	/// 
	/// Read-only Properties
	/// 

	public override void UpdateOutputs () {
		_totalFuelLbs = GetFloat(TOTAL_FUEL_LBS);
	}
	
	/// 
	/// Write Properties
	///

	public bool SetRunning {
		get {
			return _setRunning;
		}
		set {
			_setRunning = value;
			AddInput(SET_RUNNING, value);
		}
	}
	
	public bool StarterCmd {
		get {
			return _starterCmd;
		}
		set {
			_starterCmd = value;
			AddInput(STARTER_CMD, value);
		}
	}
	
	public int ActiveEngine {
		get {
			return _activeEngine;
		}
		set {
			_activeEngine = value;
			AddInput(ACTIVE_ENGINE, value);
		}
	}
	
	public bool Refuel {
		get {
			return _refuel;
		}
		set {
			_refuel = value;
			AddInput(REFUEL, value);
		}
	}
	
	public bool FuelDump {
		get {
			return _fuelDump;
		}
		set {
			_fuelDump = value;
			AddInput(FUEL_DUMP, value);
		}		
	}
	
	public float TotalFuelLbs {
		get {
			return _totalFuelLbs;
		}
	}

}
