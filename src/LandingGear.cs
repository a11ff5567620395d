/*
 * Sends gear, brake and steering commands to the model and reads gear state back. The constructor
 * builds one LandingGearUnit per requested gear, indexed from zero. RegisterSystems adds this
 * object and then each unit to the shared list, so the units join every per-step pass after it.
 * Command setters store the value and pass it to AddInput, and the read-only state properties
 * return what the last UpdateOutputs fetched.
 */
using System.Collections;

public class LandingGear : SimInputSystem {
	private const string GEAR_POS_NORM = "gear/gear-pos-norm";
	private const string GEAR_CMD_NORM = "gear/gear-cmd-norm";
	private const string TAILHOOK_POS_NORM = "gear/tailhook-pos-norm";
	private const string NUM_UNITS = "gear/num-units";

	private const string GEAR_WOW = "fcs/gear-wow";
	private const string LEFT_BRAKE_CMD_NORM = "fcs/left-brake-cmd-norm";
	private const string RIGHT_BRAKE_CMD_NORM = "fcs/right-brake-cmd-norm";
	private const string CENTER_BRAKE_CMD_NORM = "fcs/center-brake-cmd-norm";
	private const string STEER_CMD_NORM = "fcs/steer-cmd-norm";

	private LandingGearUnit[] gears;
	
	private float _gearCmdNorm;
	private float _leftBrakeCmdNorm;
	private float _rightBrakeCmdNorm;
	private float _centerBrakeCmdNorm;
	private float _steerCmdNorm;

	private bool gearWow;
	private uint _numUnits;
	private float _tailhookPosNorm;
	private float _gearPosNorm;

	public LandingGear(uint gearCount) {
		_numUnits = gearCount;
		// A count of zero gives an empty array and no units.
		gears = new LandingGearUnit[_numUnits];
		for (int i = 0; i < _numUnits; i++) {
			gears[i] = new LandingGearUnit(i);
		}
	}

	public LandingGearUnit GetGear(int i) {
		// Indices at or above the unit count return null instead of throwing.
		if (i < _numUnits)
			return gears[i];
		else
			return null;
	}

	public override void RegisterSystems(ArrayList systemsList) {
		systemsList.Add(this);
		// Units are added after this object, in index order.
		foreach (LandingGearUnit unit in gears) {
			unit.RegisterSystems(systemsList);
		}
	}

	public bool GearWow {
		get { return gearWow; }
	}
	
	public float GearCmdNorm {
		get { return _gearCmdNorm; }
		set { _gearCmdNorm = value; AddInput(GEAR_CMD_NORM, value); }
	}

	public float LeftBrakeCmdNorm {
		get { return _leftBrakeCmdNorm; }
		set { _leftBrakeCmdNorm = value; AddInput(LEFT_BRAKE_CMD_NORM, value); }
	}

	public float RightBrakeCmdNorm {
		get { return _rightBrakeCmdNorm; }
		set { _rightBrakeCmdNorm = value; AddInput(RIGHT_BRAKE_CMD_NORM, value); }
	}

	public float CenterBrakeCmdNorm {
		get { return _centerBrakeCmdNorm; }
		set { _centerBrakeCmdNorm = value; AddInput(CENTER_BRAKE_CMD_NORM, value); }
	}

	public float SteerCmdNorm {
		get { return _steerCmdNorm; }
		set { _steerCmdNorm = value; AddInput(STEER_CMD_NORM, value); }
	}

    public uint NumUnits {
        get { return _numUnits; }
    }

	public float TailhookPosNorm {
		get { return _tailhookPosNorm; }
	}

	public float GearPosNorm {
		get { return _gearPosNorm; }
	}
	
	public override void UpdateOutputs() {
		_tailhookPosNorm = GetFloat(TAILHOOK_POS_NORM);
		_gearPosNorm = GetFloat(GEAR_POS_NORM);
		// Read from an fcs path, not a gear one, like the brake and steer commands.
		gearWow = GetBoolean(GEAR_WOW);
	}

	/// <summary>
	/// Uses the properties, so it shows local command values and the last fetched state, not live
	/// model values.
	/// </summary>
	public override string ToString() {
		return string.Format ("[LandingGear: GearWow={0}, GearCmdNorm={1}, LeftBrakeCmdNorm={2}, RightBrakeCmdNorm={3}, CenterBrakeCmdNorm={4}, SteerCmdNorm={5}, NumUnits={6}, TailhookPosNorm={7}, GearPosNorm={8}]", GearWow, GearCmdNorm, LeftBrakeCmdNorm, RightBrakeCmdNorm, CenterBrakeCmdNorm, SteerCmdNorm, NumUnits, TailhookPosNorm, GearPosNorm);
	}
}
