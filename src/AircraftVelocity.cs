/*
 * Mirrors a few of the aircraft's velocity values from the flight model. The constants hold
 * property paths under "velocities/". UpdateOutputs reads five of them with GetFloat, converting
 * the double to float, and caches them in fields. The getters return those cached values and do no
 * lookup, so a value stays the same between UpdateOutputs calls.
 */
using UnityEngine;

public class AircraftVelocity : SimSystem {
	
	#region Constant
	const string V_NORTH_FPS 		= "velocities/v-north-fps";
	const string V_EAST_FPS 		= "velocities/v-east-fps";
	const string V_DOWN_FPS 		= "velocities/v-down-fps";
	const string U_FPS 				= "velocities/u-fps";
	const string V_FPS 				= "velocities/v-fps";
	const string W_FPS 				= "velocities/w-fps";
	const string P_RAD_SEC 			= "velocities/p-rad_sec";
	const string Q_RAD_SEC 			= "velocities/q-rad_sec";
	const string R_RAD_SEC 			= "velocities/r-rad_sec";
	const string PI_RAD_SEC 		= "velocities/pi-rad_sec";
	const string QI_RAD_SEC 		= "velocities/qi-rad_sec";
	const string RI_RAD_SEC 		= "velocities/ri-rad_sec";
	const string ECI_VELOCITY_MAG_FPS = "velocities/eci-velocity-mag-fps";
	const string VC_FPS 			= "velocities/vc-fps";
	const string VC_KTS 			= "velocities/vc-kts";
	const string VE_FPS 			= "velocities/ve-fps";
	const string VE_KTS 			= "velocities/ve-kts";
	const string MACHU 				= "velocities/machU";
	const string P_AERO_RAD_SEC 	= "velocities/p-aero-rad_sec";
	const string Q_AERO_RAD_SEC 	= "velocities/q-aero-rad_sec";
	const string R_AERO_RAD_SEC 	= "velocities/r-aero-rad_sec";
	const string PHIDOT_RAD_SEC 	= "velocities/phidot-rad_sec";
	const string THETADOT_RAD_SEC 	= "velocities/thetadot-rad_sec";
	const string PSIDOT_RAD_SEC 	= "velocities/psidot-rad_sec";
	const string U_AERO_FPS 		= "velocities/u-aero-fps";
	const string V_AERO_FPS 		= "velocities/v-aero-fps";
	const string W_AERO_FPS 		= "velocities/w-aero-fps";
	const string VT_FPS 			= "velocities/vt-fps";
	const string MACH 				= "velocities/mach";
	const string VG_FPS 			= "velocities/vg-fps";
	#endregion 
	
	#region Public properties
	/// <summary>
	/// Cached copies of the flight model values, written only by UpdateOutputs. They stay at 0
	/// until its first call.
	/// </summary>
	float mach;
	
	float vcFps;
	float vcKts;
	
	float uFps;
	float vtFps;
	

	
	public AircraftVelocity () {
	}
	
	/// <summary>
	/// Reads Mach, the body-axis u velocity, vc in two units and vt. Each read overwrites the
	/// previous frame's value.
	/// </summary>
	public override void UpdateOutputs () {
		mach = GetFloat(MACH);
		uFps = GetFloat(U_FPS);
		vcFps = GetFloat(VC_FPS);
		vcKts = GetFloat(VC_KTS);
		vtFps = GetFloat(VT_FPS);
	}
	
	

	public float Mach {
		get {
			return mach;
		}
	}

	public float UFps {
		get {
			return uFps;
		}
	}
	public float VcFps {
		get {
			return vcFps;
		}
	}

	public float VcKts {
		get {
			return vcKts;
		}
	}
	
	public float VtFps {
		get {
			return vtFps;
		}
	}
		
	#endregion
}
