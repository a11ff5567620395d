/*
 * Extends the base flight control system with hook, canopy and fly-by-wire override commands. Each
 * command setter caches the flag and queues it through AddInput. UpdateOutputs runs the base reads
 * first, then reads the hook and canopy positions. Those positions are read with GetBoolean, so a
 * normalized value above 0.5 reads as true.
 */
using UnityEngine;


/// <summary>
/// F16 flight control system.  
/// Adds additional commands that aren't available in base FCS
/// </summary>
public class F16FCS : FCS {
	const string HOOK_ENGAGE = "fcs/hook-engage";
	const string CANOPY_ENGAGE = "fcs/canopy-engage";
	const string FBW_OVERRIDE = "fcs/fbw-override";
	const string HOOK_POS_NORM = "fcs/hook-pos-norm";
	const string CANOPY_POS_NORM = "fcs/canopy-pos-norm";
	
	bool hookEngage;
	bool canopyEngage;
	bool fbwOverride;
	/// <summary>
	/// Stored as bool even though the paths are normalized positions: a hook position of 0.6 gives
	/// true and 0.5 gives false.
	/// </summary>
	bool hookPosNorm;
	bool canopyPosNorm;
	
	
	public F16FCS ()
	{
	}
	
	public override void UpdateOutputs() {
		base.UpdateOutputs();
		hookPosNorm = GetBoolean(HOOK_POS_NORM);
		canopyPosNorm = GetBoolean(CANOPY_POS_NORM);
	}
	
	#region Read Only Properties
	
	public bool HookPosNorm
	{
		get { return hookPosNorm; }
	}
	
	public bool CanopyPosNorm
	{
		get { return canopyPosNorm; }
	}
	#endregion
	
	#region Read-Write Properties
	public bool HookEngage
	{
		get {
			return hookEngage;
		}
		set {
			hookEngage = value;
			AddInput(HOOK_ENGAGE, value);
		}
	}
	
	public bool CanopyEngage
	{
		get {
			return canopyEngage;
		}
		set {
			canopyEngage = value;
			AddInput(CANOPY_ENGAGE, value);
		}
	}

	public bool FbwOverride
	{
		get {
			return fbwOverride;
		}
		set {
			fbwOverride = value;
			AddInput(FBW_OVERRIDE, value);
		}
	}

#endregion
}
