/*
 * Serves as the abstract base for one engine's properties. The constructor builds indexed property
 * paths from the engine number: engine values under "propulsion/engine[n]" and control values as
 * "fcs/...[n]". Command setters cache the value and queue it with AddInput, and the sim receives
 * it only when UpdateInputs later runs. UpdateOutputs reads thrust and the four control positions,
 * then calls UpdateEngineOutputs so that subclasses read their type-specific values.
 */
using UnityEngine;


/// <summary>
/// Base class for engine properties
/// </summary>

public abstract class Engine : SimInputSystem {
	/// <summary>
	/// Protected so that subclasses can build their own engine paths by appending to it, for
	/// example "propulsion/engine[0]/n1".
	/// </summary>
	protected readonly string ENGINEUNIT;
	private readonly string THRUST_LBS;
	private readonly string THROTTLE_CMD_NORM;
	private readonly string THROTTLE_POS_NORM;
	private readonly string MIXTURE_CMD_NORM;
	private readonly string MIXTURE_POS_NORM;
	private readonly string ADVANCE_CMD_NORM;
	private readonly string ADVANCE_POS_NORM;
	private readonly string FEATHER_CMD_NORM;
	private readonly string FEATHER_POS_NORM;

	protected int _engineNumber;
	private float _throttleCmdNorm;
	private float _mixtureCmdNorm;
	private float _advanceCmdNorm;
	private float _featherCmdNorm;
	private float _thrustLbs;
	private float _throttlePosNorm;
	private float _mixturePosNorm;
	private float _advancePosNorm;
	private float _featherPosNorm;
	
	protected Engine(int engineNumber) {
		_engineNumber = engineNumber;
		// For engine 1 this gives "propulsion/engine[1]/thrust-lbs", while the control paths put
		// the index at the end, as in "fcs/throttle-cmd-norm[1]".
		ENGINEUNIT = "propulsion/engine[" + _engineNumber + "]";
		THRUST_LBS = ENGINEUNIT + "/thrust-lbs";
		THROTTLE_CMD_NORM = "fcs/throttle-cmd-norm[" + _engineNumber + "]";
		THROTTLE_POS_NORM = "fcs/throttle-pos-norm[" + _engineNumber + "]";
		MIXTURE_CMD_NORM = "fcs/mixture-cmd-norm[" + _engineNumber + "]";
		MIXTURE_POS_NORM = "fcs/mixture-pos-norm[" + _engineNumber + "]";
		ADVANCE_CMD_NORM = "fcs/advance-cmd-norm[" + _engineNumber + "]";
		ADVANCE_POS_NORM = "fcs/advance-pos-norm[" + _engineNumber + "]";
		FEATHER_CMD_NORM = "fcs/feather-cmd-norm[" + _engineNumber + "]";
		FEATHER_POS_NORM = "fcs/feather-pos-norm[" + _engineNumber + "]";		
	}
	
	public float ThrustLbs {
		get { return _thrustLbs; }
	}
	
	public float ThrottleCmdNorm {
		get {
			return _throttleCmdNorm;
		}
		// The getter returns the cached command at once, even before UpdateInputs has passed it to
		// the sim; the actual position is read separately into ThrottlePosNorm.
		set {
			_throttleCmdNorm = value;
			AddInput(THROTTLE_CMD_NORM, value);
		}
	}
	
	public float MixtureCmdNorm {
		get {
			return _mixtureCmdNorm;
		}
		set {
			_mixtureCmdNorm = value;
			AddInput(MIXTURE_CMD_NORM, value);
		}
	}
	
	public float AdvanceCmdNorm {
		get {
			return _advanceCmdNorm;
		}
		set {
			_advanceCmdNorm = value;
			AddInput(ADVANCE_CMD_NORM, value);			
		}
	}

	public float FeatherCmdNorm {
		get {
			return _featherCmdNorm;
		}
		set {
			_featherCmdNorm = value;
			AddInput(FEATHER_CMD_NORM, value);
		}
	}

	public float ThrottlePosNorm {
		get { return _throttlePosNorm; }
	}


	public float MixturePosNorm {
		get { return _mixturePosNorm; }
	}
	
	public float AdvancePosNorm {
		get { return _advancePosNorm; }		
	}

	public float FeatherPosNorm {
		get { return _featherPosNorm; }
	}
	

	
	/// <summary>
	/// The base fields are read first and the subclass hook runs last, so an override sees this
	/// frame's thrust and positions.
	/// </summary>
	public override void UpdateOutputs() {
		_thrustLbs = GetFloat(THRUST_LBS);
		_throttlePosNorm = GetFloat(THROTTLE_POS_NORM);
		_mixturePosNorm = GetFloat(MIXTURE_POS_NORM);
		_advancePosNorm = GetFloat(ADVANCE_POS_NORM);
		_featherPosNorm = GetFloat(FEATHER_POS_NORM);
		
		UpdateEngineOutputs();
	}
	
	protected abstract void UpdateEngineOutputs();
}
