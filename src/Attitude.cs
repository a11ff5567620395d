/*
 * Reads the aircraft's attitude angles in radians from the flight model and builds a Unity
 * Quaternion from them. The raw radian values stay available through getters. Rotation is rebuilt
 * on every UpdateOutputs call from heading, pitch and roll.
 */
using UnityEngine;

/// <summary>
/// Small container to hold Aircraft attitude data
/// </summary>
public class Attitude : SimSystem {

	#region Constants
	const string PHI_RAD = "attitude/phi-rad";
	const string THETA_RAD = "attitude/theta-rad";
	const string PSI_RAD = "attitude/psi-rad";
	const string ROLL_RAD = "attitude/roll-rad";
	const string PITCH_RAD = "attitude/pitch-rad";
	const string HEADING_TRUE_RAD = "attitude/heading-true-rad";
	#endregion
	
	#region Public Properties
	float _phiRad;
	float _thetaRad;
	float _psiRad;
	float _rollRad;
	float _pitchRad;
	float _headingTrueRad;
	Quaternion rotation;
	#endregion

	
	public Attitude () {
		
	}

	/// <summary>
	/// Mathf.Rad2Deg is a float, widened here to double so the conversions below multiply in double
	/// before casting back to float.
	/// </summary>
	static double RADTODEG = Mathf.Rad2Deg;
	
	public override void UpdateOutputs () {
		_phiRad = GetFloat(PHI_RAD);
		_thetaRad = GetFloat(THETA_RAD);
		_psiRad = GetFloat(PSI_RAD);
		_rollRad = GetFloat(ROLL_RAD);
		_pitchRad = GetFloat(PITCH_RAD);
		_headingTrueRad = GetFloat(HEADING_TRUE_RAD);
		
		// Pitch and roll are negated but heading is not; for example a pitch of 0.1 rad becomes
		// about -5.73 degrees about Unity's X axis.
		float heading = (float)(_headingTrueRad * RADTODEG);
		float pitch = -(float)(_pitchRad * RADTODEG);
		float roll = -(float)(_rollRad * RADTODEG);
		
		/**
		 * X = pitch
		 * Y = heading
		 * Z = roll
		 */
		rotation = Quaternion.Euler(pitch, heading, roll);
	}
	
	#region Properties
	public Quaternion Rotation {
		get {
			return rotation;
		}
	}

	public float PhiRad {
		get {
			return _phiRad;
		}
	}
	
	public float ThetaRad {
		get {
			return _thetaRad;
		}
	}

	public float PsiRad {
		get {
			return _psiRad;
		}
	}
	
	public float RollRad {
		get {
			return _rollRad;
		}
	}
	
	public float PitchRad {
		get {
			return _pitchRad;
		}
	}
	
	public float HeadingTrueRad {
		get {
			return _headingTrueRad;
		}
	}

	#endregion
}
