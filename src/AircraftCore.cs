/*
 * Runs a flight-dynamics model through the JSB wrapper and moves the Unity object from its
 * results. Initialize creates each subsystem (three of them by reflection from the class-name
 * fields), and each one adds itself to one shared list. Initialize then installs the ground
 * callbacks and, if given exactly one argument, loads it and seeds the initial conditions from the
 * transform. While the hold is off, each FixedUpdate pushes inputs, advances the model by the
 * frame time, pulls outputs and copies location and attitude onto the transform. Initialize must
 * run before the hold is released, because FixedUpdate reads crashDetect, location and attitude.
 */
using UnityEngine;
using System;
using System.Collections;

public sealed class AircraftCore : MonoBehaviour {
	private const float RADTODEG = 180.0f / Mathf.PI;
	/// <summary>
	/// Starts held, so FixedUpdate does nothing until SimulationHold is set to false.
	/// </summary>
	private bool simulationHold = true;
	public string fcsClass;
	public string propulsionClass;
	public string gearClass;
	public int gearCount = 3;

	public Propulsion.EngineType engineType;
	public int engineCount;
	public int fuelTankCount;

	public FCS fcs;
	public Propulsion propulsion;
	public LandingGear gear;
	public InitialConditions ic;
	public AircraftLocation location;
	public AircraftVelocity velocity;
	public AircraftAccelarations accelaration;
	public Attitude attitude;
	public CrashDetect crashDetect;
	public Simulation simulation;

	/// <summary>
	/// Filled by Initialize in registration order, and both per-step passes walk it in that order.
	/// </summary>
	private readonly ArrayList subSystems = new ArrayList();
	
	public static void SetRootDir(string dir) {
		JSB.SetRootDir(dir);
	}

	public bool SimulationHold
    {
        get { return simulationHold; }
        set { simulationHold = value; JSB.Hold(value); }
    }

	void FixedUpdate () {
		if (!simulationHold) {
			SetInputs();
			JSB.RunLoop(Time.deltaTime);
			GetOutputs();
			// Once crashed, the transform stays where it was, though outputs are still pulled each
			// step.
			if (!crashDetect.Crashed) {
				transform.position = location.LocationVector;
				transform.rotation = attitude.Rotation;
			}
		}
	}

	private void SetInputs() {
		foreach (SimSystem s in subSystems) {
			if (s is SimInputSystem) {
				((SimInputSystem)s).UpdateInputs();
			}
		}
	}

	private void GetOutputs() {
		foreach (SimSystem s in subSystems) {
			s.UpdateOutputs();
		}
	}

	public void Initialize(params string[] args) {
		// If Type.GetType cannot resolve the name it returns null, and CreateInstance then throws.
		Type t = Type.GetType(fcsClass);
		fcs = (FCS)Activator.CreateInstance(t);
		fcs.RegisterSystems(subSystems);

		t = Type.GetType(propulsionClass);
		propulsion = (Propulsion)Activator.CreateInstance(t, new System.Object[] { engineType, (uint)engineCount, (uint)fuelTankCount });
		propulsion.RegisterSystems(subSystems);

		t = Type.GetType(gearClass);
		gear = (LandingGear)Activator.CreateInstance(t, new System.Object[] { (uint)gearCount });
		gear.RegisterSystems(subSystems);

		ic = new InitialConditions();
		ic.RegisterSystems(subSystems);

		location = new AircraftLocation();
		location.RegisterSystems(subSystems);

		velocity = new AircraftVelocity();
		velocity.RegisterSystems(subSystems);

		accelaration = new AircraftAccelarations();
		accelaration.RegisterSystems(subSystems);

		attitude = new Attitude();
		attitude.RegisterSystems(subSystems);
		
		crashDetect = new CrashDetect();
		crashDetect.RegisterSystems(subSystems);

		simulation = new Simulation();
		simulation.RegisterSystems(subSystems);

		GroundCallback.InitializeCallbacks(transform);

		// With zero or several arguments, nothing is loaded and JSB.Initialize is not called.
		if (args.Length == 1) {
			JSB.Load(args[0]);

			AircraftLocation.Geod startLocation = AircraftLocation.Geod.cartToGeod(transform.position);

			ic.LatGcDeg = (float)startLocation.lattitude;
			ic.LongGcDeg = (float)startLocation.longitude;
			ic.HSlFt = (float)startLocation.altitude;

			Vector3 euler = transform.rotation.eulerAngles;
			// Unity Euler angles are in degrees: z goes to phi, x to theta and y to psi, so 90
			// degrees becomes 1.5708 rad.
			ic.PhiRad = euler.z / RADTODEG;
			ic.ThetaRad = euler.x / RADTODEG;
			ic.PsiTrueRad = euler.y / RADTODEG;

			ic.UFps = 0.0f;
			ic.VFps = 0.0f;
			ic.WFps = 0.0f;

			// Pushes the values just set on ic before the model is initialized.
			SetInputs ();
			JSB.Initialize (2);
		}
	}

	public void Terminate() {
		SimulationHold = true;
		JSB.Terminate();
	}
}
