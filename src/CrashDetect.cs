/// <summary>
/// Mirrors the model's stall warning and crash-detection flags into fields. Each UpdateOutputs call
/// reads seven boolean properties by path, and the read-only properties return what the latest call
/// fetched. They stay false until outputs are first pulled. AircraftCore checks Crashed after each
/// step and stops moving the transform once it is true.
/// </summary>
public class CrashDetect : SimSystem {
	private const string STALL_WARN_NORM = "systems/stall-warn-norm";
	private const string OVER_10G = "systems/crash-detect/over-10g";
	private const string OVER_20G = "systems/crash-detect/over-20g";
	private const string OVER_40G = "systems/crash-detect/over-40g";
	private const string OVER_G_FAILURE = "systems/crash-detect/over-g-failure";
	private const string IMPACT = "systems/crash-detect/impact";
	private const string CRASHED = "systems/crash-detect/crashed";
	private const string GEAR_BREAK = "systems/crash-detect/gear-break";

	private bool _stallWarning;

	private bool _over10G;
	private bool _over20G;
	private bool _over40G;
	private bool _impact;
	private bool _crashed;
	private bool _gearBreak;
	
	public override void UpdateOutputs() {
		_stallWarning = GetBoolean(STALL_WARN_NORM);

		_over10G = GetBoolean(OVER_10G);
		_over20G = GetBoolean(OVER_20G);
		_over40G = GetBoolean(OVER_40G);
		_impact = GetBoolean(IMPACT);
		_gearBreak = GetBoolean(GEAR_BREAK);
		_crashed = GetBoolean(CRASHED);
	}

	public bool StallWarning {
		get { return _stallWarning; }
	}

	public bool Over10G {
		get { return _over10G; }
	}

	public bool Over20G {
		get { return _over20G; }
	}

	public bool Over40G {
		get { return _over40G; }
	}

	public bool Impact {
		get { return _impact; }
	}

	public bool Crashed {
		get { return _crashed; }
	}

	public bool GearBreak {
		get { return _gearBreak; }
	}
}
