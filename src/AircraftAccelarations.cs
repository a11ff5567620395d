/// <summary>
/// Small container to hold some of the Accleration indicators for now.
/// </summary>

using UnityEngine;

public class AircraftAccelarations : SimSystem {
	/// <summary>
	/// Only Nz is read each step. The other paths are declared but never read.
	/// </summary>
	const string NZACC = "accelerations/Nz";
	const string PDOT = "accelerations/pdot-rad_sec2";
	const string QDOT = "accelerations/qdot-rad_sec2";
	const string RDOT = "accelerations/rdot-rad_sec2";
	const string UDOT = "accelerations/udot-ft_sec2";
	const string VDOT = "accelerations/vdot-ft_sec2";
	const string WDOT = "accelerations/wdot-ft_sec2";

	#region Public properties
	float nZ;
	
	public AircraftAccelarations () {
	}
	
	/**
	 * SimSystem abstract classes
	 */
	public override void UpdateOutputs () {
		nZ = GetFloat(NZACC);
	}

	public float NZ {
		get {
			return nZ;
		}
	}
	#endregion
	
}
