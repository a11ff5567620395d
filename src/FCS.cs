/// <summary>
/// Carries flight-control commands into the model and control-surface positions back out. Each
/// command setter stores its value locally and passes it to AddInput under its property path;
/// AircraftCore calls UpdateInputs on every input system before each step. Command getters return
/// only the stored value and never read the model. UpdateOutputs reads eight surface positions, and
/// their getters return what the last call fetched, zero before the first call. Setting a command
/// does not change the matching position until the model has stepped and outputs are pulled again.
/// AircraftCore creates this type from a class name with no constructor arguments.
/// </summary>
public class FCS : SimInputSystem {
	private const string AILERON_CMD_NORM = "fcs/aileron-cmd-norm";
	private const string ELEVATOR_CMD_NORM = "fcs/elevator-cmd-norm";
	private const string RUDDER_CMD_NORM = "fcs/rudder-cmd-norm";
	private const string FLAP_CMD_NORM = "fcs/flap-cmd-norm";
	private const string SPEEDBRAKE_CMD_NORM = "fcs/speedbrake-cmd-norm";
	private const string SPOILER_CMD_NORM = "fcs/spoiler-cmd-norm";
	private const string PITCH_TRIM_CMD_NORM = "fcs/pitch-trim-cmd-norm";
	private const string ROLL_TRIM_CMD_NORM = "fcs/roll-trim-cmd-norm";
	private const string YAW_TRIM_CMD_NORM = "fcs/yaw-trim-cmd-norm";
	
	private const string LEFT_AILERON_POS_NORM = "fcs/left-aileron-pos-norm";
	private const string RIGHT_AILERON_POS_NORM = "fcs/right-aileron-pos-norm";
	private const string ELEVATOR_POS_NORM = "fcs/elevator-pos-norm";
	private const string RUDDER_POS_NORM = "fcs/rudder-pos-norm";
	private const string FLAP_POS_NORM = "fcs/flap-pos-norm";
	private const string SPEEDBRAKE_POS_NORM = "fcs/speedbrake-pos-norm";
	private const string SPOILER_POS_NORM = "fcs/spoiler-pos-norm";
	private const string WING_FOLD_POS_NORM = "fcs/wing-fold-pos-norm";

	private float aileronCmdNorm;
	private float elevatorCmdNorm;
	private float rudderCmdNorm;
	private float flapCmdNorm;
	private float speedbrakeCmdNorm;
	private float spoilerCmdNorm;
	private float pitchTrimCmdNorm;
	private float rollTrimCmdNorm;
	private float yawTrimCmdNorm;
	
	private float leftAileronPosNorm;
	private float rightAileronPosNorm;
	private float elevatorPosNorm;
	private float rudderPosNorm;
	private float flapPosNorm;
	private float speedbrakePosNorm;
	private float spoilerPosNorm;
	private float wingFoldPosNorm;

	public override void UpdateOutputs() {
		leftAileronPosNorm = GetFloat(LEFT_AILERON_POS_NORM);
		rightAileronPosNorm = GetFloat(RIGHT_AILERON_POS_NORM);
		elevatorPosNorm = GetFloat(ELEVATOR_POS_NORM);
		rudderPosNorm = GetFloat(RUDDER_POS_NORM);
		flapPosNorm = GetFloat(FLAP_POS_NORM);
		speedbrakePosNorm = GetFloat(SPEEDBRAKE_POS_NORM);
		spoilerPosNorm = GetFloat(SPOILER_POS_NORM);
		wingFoldPosNorm = GetFloat(WING_FOLD_POS_NORM);
	}

	public float AileronCmdNorm {
		get { return aileronCmdNorm; }
		set { aileronCmdNorm = value; AddInput(AILERON_CMD_NORM, value); }
	}

	public float ElevatorCmdNorm {
		get { return elevatorCmdNorm; }
		set { elevatorCmdNorm = value; AddInput(ELEVATOR_CMD_NORM, value); }
	}

	public float RudderCmdNorm {
		get { return rudderCmdNorm; }
		set { rudderCmdNorm = value; AddInput(RUDDER_CMD_NORM, value); }
	}

	public float FlapCmdNorm {
		get { return flapCmdNorm; }
		set { flapCmdNorm = value; AddInput(FLAP_CMD_NORM, value); }
	}

	public float SpeedbrakeCmdNorm {
		get { return speedbrakeCmdNorm; }
		set { speedbrakeCmdNorm = value; AddInput(SPEEDBRAKE_CMD_NORM, value); }
	}

	public float SpoilerCmdNorm {
		get { return spoilerCmdNorm; }
		set { spoilerCmdNorm = value; AddInput(SPOILER_CMD_NORM, value); }
	}

	public float PitchTrimCmdNorm {
		get { return pitchTrimCmdNorm; }
		set { pitchTrimCmdNorm = value; AddInput(PITCH_TRIM_CMD_NORM, value); }
	}

	public float RollTrimCmdNorm {
		get { return rollTrimCmdNorm; }
		set { rollTrimCmdNorm = value; AddInput(ROLL_TRIM_CMD_NORM, value); }
	}

	public float YawTrimCmdNorm {
		get { return yawTrimCmdNorm; }
		set { yawTrimCmdNorm = value; AddInput(YAW_TRIM_CMD_NORM, value); }
	}

	public float LeftAileronPosNorm {
		get { return leftAileronPosNorm; }
	}

	public float RightAileronPosNorm {
		get { return rightAileronPosNorm; }
	}

	public float ElevatorPosNorm {
		get { return elevatorPosNorm; }
	}

	public float RudderPosNorm {
		get { return rudderPosNorm; }
	}

	public float FlapPosNorm {
		get { return flapPosNorm; }
	}

	public float SpeedbrakePosNorm {
		get { return speedbrakePosNorm; }
	}

	public float SpoilerPosNorm {
		get { return spoilerPosNorm; }
	}

	public float WingFoldPosNorm {
		get { return wingFoldPosNorm; }
	}
}
