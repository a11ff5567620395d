/*
 * Drives a flight-dynamics core on the same object from input and game events, and watches its
 * crash flags. Initialize gives the core its root directory and aircraft name, starts it unheld,
 * and lets subclasses set up their specifics. It then aims the chase camera and registers the
 * systems found in the instantiated UI prefab. Each frame copies steering input into the control
 * commands. Each fixed step checks the crash flags until a crash is found. Pause, Resume and
 * Terminate all work through the core's simulation hold.
 */
using UnityEngine;
using System.Collections;

public abstract class AircraftController : Entity {
	private const string AIRCRAFT_ONLINE = "AIRCRAFT_ONLINE";
	private const string AIRCRAFT_CRASH = "AIRCRAFT_CRASH";

	public string aircraftName;
	public AircraftCore aircraft;
	public GameObject uiPrefab;

	public string rootDirectory = "jsbsim";

	private int activeFocusPoint = 0;
	public FocusPoint[] focusPoints;

	protected ChaseCam chaseCam;
	protected EffectsController effects;
	protected SteerController steerController;

	private bool crashed = false;

	public ChaseCam ChaseCam {
		get { return chaseCam; }
		set { chaseCam = value; }
	}

	public SteerController SteerController {
		get { return steerController; }
		set { steerController = value; }
	}


	protected override void Initialize() {
		AndroidAssetManager.Init ();
		// The root directory is set before the core is initialized with the aircraft name, so
		// changing rootDirectory only has effect before Initialize runs.
		AircraftCore.SetRootDir (rootDirectory);
		aircraft = gameObject.GetComponent<AircraftCore>();
		aircraft.Initialize(new string[]{aircraftName});
		aircraft.SimulationHold = false;

		effects = gameObject.GetComponent<EffectsController> ();

		InitializeAircraftSpecifics();

		// The chase camera must be found before SetActiveFocusPoint(0), because that call passes
		// focus point 0 to it.
		chaseCam = GameObject.Find ("ChaseCam").GetComponent<ChaseCam>();
		SetActiveFocusPoint (0);
	
		AircraftUI.SetAircraftCore(aircraft);
		SystemEffects.SetAircraftCore(aircraft);
		AircraftUI.SetAircraftController (this);
		GameObject ui = (GameObject)Instantiate (uiPrefab);
		EntitySystem[] aircraftSystems = ui.GetComponentsInChildren<EntitySystem> ();
		foreach (EntitySystem es in aircraftSystems) {
			RegisterEntitySystem(es);
		}

		// Opened as a timed event, which Terminate ends.
		FlurryAgent.Instance.logEvent(AIRCRAFT_ONLINE, true);
	}

	void Update() {
		ApplySteer ();
	}

	void FixedUpdate() {
		// Once crashed is true, CrashCheck is no longer called, so TriggerCrashSequence runs at
		// most once.
		if (!crashed) {
			crashed = CrashCheck ();
			if(crashed)
				TriggerCrashSequence ();
		}
	}

	public abstract IEnumerator StartEngine (bool start);

	protected abstract void InitializeAircraftSpecifics();
	
	protected virtual void ApplySteer() {
		// Input is ignored while the simulation is held, whether by Pause or by a crash.
		if (steerController != null && !aircraft.SimulationHold ) {
			AircraftSteerInputs steer = steerController.GetSteerControls();
			SetElevator(steer.elevators);
			SetAilerons(steer.ailerons);
			SetRudder (steer.rudder);
			SetTaxi (steer.taxi);
		}
	}

	/// <summary>
	/// Returns true only on a ground crash, which also holds the simulation. The G checks form an
	/// else-if chain, so only the highest level applies: over 40G just logs. The over-20G and
	/// over-10G impact effects fire on every fixed step that their flag stays set.
	/// </summary>
	protected bool CrashCheck() {
		if (aircraft.crashDetect.StallWarning) {
			UnityEngine.Debug.Log("STALL WARNING !!");
		}

		if (aircraft.crashDetect.Crashed) {
			aircraft.SimulationHold = true;
			UnityEngine.Debug.Log("AIRCRAFT CRASH, SIMULATION HOLD...");
			effects.GetCrashEffects().TriggerCrash(CrashEffects.CrashType.GROUND_CRASH);
			return true;
		}

		if (aircraft.crashDetect.Over40G) {
			UnityEngine.Debug.Log("OVER-40G");
		} else if (aircraft.crashDetect.Over20G) {
			UnityEngine.Debug.Log("OVER-20G");
			effects.GetCrashEffects().TriggerHighImpact();
		} else if (aircraft.crashDetect.Over10G) {
			UnityEngine.Debug.Log ("OVER-10G");
			effects.GetCrashEffects().TriggerLowImpact();
		}

		if (aircraft.crashDetect.Impact) {
			UnityEngine.Debug.Log("IMPACT");
		}

		if (aircraft.crashDetect.GearBreak) {
			UnityEngine.Debug.Log("GEAR BREAK  ...  HARD LANDING");
		}

		return false;
	}

	private void TriggerCrashSequence() {
		PauseEntity ();
		chaseCam.SendMessage ("OnCrash");
		// A non-kinematic body lets Unity physics move the wreck.
		rigidbody.isKinematic = false;

		FlurryAgent.Instance.logEvent (AIRCRAFT_CRASH);
	}

	protected override void Pause() {
		aircraft.SimulationHold = true;
	}
	
	protected override void Resume() {
		aircraft.SimulationHold = false;
	}
	
	protected override void Terminate() {
		FlurryAgent.Instance.endTimedEvent(AIRCRAFT_ONLINE);
		aircraft.Terminate ();
	}
	
	/// <summary>
	/// Index must lie within focusPoints. This call does not update activeFocusPoint, so NextView
	/// keeps counting from its own value.
	/// </summary>
	public void SetActiveFocusPoint(int index) {
		FocusPoint fp = focusPoints[index];
		chaseCam.SetFocusPoint(fp);
	}

	public void NextView() {
		// With three focus points and activeFocusPoint at 2, (2+1) % 3 wraps the view back to 0.
		activeFocusPoint = (activeFocusPoint+1) % focusPoints.Length;
		SetActiveFocusPoint (activeFocusPoint);
	}

	public void GearUp() {
		aircraft.gear.GearCmdNorm = 0.0f;
		effects.GetGearEffects().GearUp ();
	}

	public void GearUpPos(bool up) {
		if (up) {
			GearUp();
		} else {
			GearDown();
		}
	}
	
	public void GearDown() {
		aircraft.gear.GearCmdNorm = 1.0f;
		effects.GetGearEffects().GearDown ();
	}

	/// <summary>
	/// Unlike GearUp and GearDown, this sets only the command and plays no gear effects.
	/// </summary>
	public void SetGearPos(float val) {
		aircraft.gear.GearCmdNorm = val;
	}
	
	public void SetBrakesNorm(float brake) {
		// One normalized value drives the center, left and right brakes alike.
		aircraft.gear.CenterBrakeCmdNorm = brake;
		aircraft.gear.LeftBrakeCmdNorm = brake;
		aircraft.gear.RightBrakeCmdNorm = brake;
	}

	public void SetBrakes(bool brake) {
		if (brake) {
			SetBrakesNorm (1);
		} else {
			SetBrakesNorm (0);
		}
	}
	
	public void SetFlaps(float flaps) {
		aircraft.fcs.FlapCmdNorm = flaps;
	}
	
	public void SetSpoilers(float spoilers) {
		aircraft.fcs.SpoilerCmdNorm = spoilers;
	}
	
	public void SetAirbrakes(float airbrakes) {
		aircraft.fcs.SpeedbrakeCmdNorm = airbrakes;
	}
	
	public void DoSimpleTrim() {
		aircraft.simulation.DoSimpleTrim();
	}
	
	public void SetElevator(float elevator) {
		aircraft.fcs.ElevatorCmdNorm = elevator;
	}
	
	public void SetAilerons(float ailerons) {
		aircraft.fcs.AileronCmdNorm = ailerons;
	}
	
	public void SetRudder(float rudder) {
		aircraft.fcs.RudderCmdNorm = rudder;
	}

	public void SetTaxi(float taxi) {
		// Taxi input becomes the gear steering command, not a flight-control surface.
		aircraft.gear.SteerCmdNorm = taxi;
	}
}
