/*
 * Collects initial-condition values for the model under ic/ property paths. Each setter stores its
 * value and passes it to AddInput. Getters return only what was last set here, and UpdateOutputs
 * is empty, so nothing is ever read back. AircraftCore sets latitude, longitude and sea-level
 * height from the transform, the three Euler angles in radians and zero for the U, V and W values,
 * then runs SetInputs before JSB.Initialize.
 */
using UnityEngine;

public class InitialConditions : SimInputSystem {
	/// <summary>
	/// Each constant is a model property path, and exactly one setter below writes each of them.
	/// </summary>
	private const string VC_KTS = "ic/vc-kts";
	private const string VE_KTS = "ic/ve-kts";
	private const string VG_KTS = "ic/vg-kts";
	private const string VT_KTS = "ic/vt-kts";
	private const string MACH = "ic/mach";
	private const string ROC_FPM = "ic/roc-fpm";
	private const string GAMMA_DEG = "ic/gamma-deg";
	private const string ALPHA_DEG = "ic/alpha-deg";
	private const string BETA_DEG = "ic/beta-deg";
	private const string THETA_DEG = "ic/theta-deg";
	private const string PHI_DEG = "ic/phi-deg";
	private const string PSI_TRUE_DEG = "ic/psi-true-deg";
	private const string LAT_GC_DEG = "ic/lat-gc-deg";
	private const string LONG_GC_DEG = "ic/long-gc-deg";
	private const string H_SL_FT = "ic/h-sl-ft";
	private const string H_AGL_FT = "ic/h-agl-ft";
	private const string SEA_LEVEL_RADIUS_FT = "ic/sea-level-radius-ft";
	private const string TERRAIN_ELEVATION_FT = "ic/terrain-elevation-ft";
	private const string VG_FPS = "ic/vg-fps";
	private const string VT_FPS = "ic/vt-fps";
	private const string VW_BX_FPS = "ic/vw-bx-fps";
	private const string VW_BY_FPS = "ic/vw-by-fps";
	private const string VW_BZ_FPS = "ic/vw-bz-fps";
	private const string VW_NORTH_FPS = "ic/vw-north-fps";
	private const string VW_EAST_FPS = "ic/vw-east-fps";
	private const string VW_DOWN_FPS = "ic/vw-down-fps";
	private const string VW_MAG_FPS = "ic/vw-mag-fps";
	private const string VW_DIR_DEG = "ic/vw-dir-deg";
	private const string ROC_FPS = "ic/roc-fps";
	private const string U_FPS = "ic/u-fps";
	private const string V_FPS = "ic/v-fps";
	private const string W_FPS = "ic/w-fps";
	private const string VN_FPS = "ic/vn-fps";
	private const string VE_FPS = "ic/ve-fps";
	private const string VD_FPS = "ic/vd-fps";
	private const string GAMMA_RAD = "ic/gamma-rad";
	private const string ALPHA_RAD = "ic/alpha-rad";
	private const string THETA_RAD = "ic/theta-rad";
	private const string BETA_RAD = "ic/beta-rad";
	private const string PHI_RAD = "ic/phi-rad";
	private const string PSI_TRUE_RAD = "ic/psi-true-rad";
	private const string LAT_GC_RAD = "ic/lat-gc-rad";
	private const string LONG_GC_RAD = "ic/long-gc-rad";
	private const string P_RAD_SEC = "ic/p-rad_sec";
	private const string Q_RAD_SEC = "ic/q-rad_sec";
	private const string R_RAD_SEC = "ic/r-rad_sec";

	/// <summary>
	/// Local copies start at zero and change only through the setters, so a getter returns zero for
	/// a value never set, whatever the model holds.
	/// </summary>
	private float vcKts;
	private float veKts;
	private float vgKts;
	private float vtKts;
	private float mach;
	private float rocFpm;

	/// <summary>
	/// These degree fields and the radian fields further down feed different paths. Setting
	/// ThetaDeg leaves thetaRad unchanged, and the reverse is also true; no conversion happens
	/// here.
	/// </summary>
	private float gammaDeg;
	private float alphaDeg;
	private float betaDeg;
	private float thetaDeg;
	private float phiDeg;
	private float psiTrueDeg;
	private float latGcDeg;
	private float longGcDeg;

	/// <summary>
	/// AircraftCore fills hSlFt from the geodetic altitude of the transform; the other three are
	/// set only if a caller does so.
	/// </summary>
	private float hSlFt;
	private float hAglFt;
	private float seaLevelRadiusFt;
	private float terrainElevationFt;

	/// <summary>
	/// These use separate paths from the knot fields above, so setting VgKts does not change vgFps.
	/// </summary>
	private float vgFps;
	private float vtFps;
	private float vwBxFps;
	private float vwByFps;
	private float vwBzFps;
	private float vwNorthFps;
	private float vwEastFps;
	private float vwDownFps;
	private float vwMagFps;
	private float vwDirDeg;
	private float rocFps;

	private float uFps;
	private float vFps;
	private float wFps;

	private float vnFps;
	private float veFps;
	private float vdFps;

	private float gammaRad;
	private float alphaRad;
	private float thetaRad;
	private float betaRad;
	private float phiRad;
	private float psiTrueRad;
	private float latGcRad;
	private float longGcRad;
	
	private float pRadSec;
	private float qRadSec;
	private float rRadSec;
	
	/// <summary>
	/// Left empty because nothing is read back after stepping; unlike the other systems, these
	/// getters never reflect the model's state.
	/// </summary>
	public override void UpdateOutputs() {
	}

	/// <summary>
	/// Every setter below follows the same two steps: store locally, then pass the same value to
	/// AddInput under its own path.
	/// </summary>
	public float VcKts {
		get { return vcKts; }
		set { vcKts = value; AddInput(VC_KTS, value); }
	}

	public float VeKts {
		get { return veKts; }
		set { veKts = value; AddInput(VE_KTS, value); }
	}

	public float VgKts {
		get { return vgKts; }
		set { vgKts = value; AddInput(VG_KTS, value); }
	}

	public float VtKts {
		get { return vtKts; }
		set { vtKts = value; AddInput(VT_KTS, value); }
	}

	public float Mach {
		get { return mach; }
		set { mach = value; AddInput(MACH, value); }
	}

	/// <summary>
	/// RocFpm and RocFps write two different paths, with no conversion between them.
	/// </summary>
	public float RocFpm {
		get { return rocFpm; }
		set { rocFpm = value; AddInput(ROC_FPM, value); }
	}

	public float GammaDeg {
		get { return gammaDeg; }
		set { gammaDeg = value; AddInput(GAMMA_DEG, value); }
	}

	public float AlphaDeg {
		get { return alphaDeg; }
		set { alphaDeg = value; AddInput(ALPHA_DEG, value); }
	}

	public float BetaDeg {
		get { return betaDeg; }
		set { betaDeg = value; AddInput(BETA_DEG, value); }
	}

	public float ThetaDeg {
		get { return thetaDeg; }
		set { thetaDeg = value; AddInput(THETA_DEG, value); }
	}
	
	public float PhiDeg {
		get { return phiDeg; }
		set { phiDeg = value; AddInput(PHI_DEG, value); }
	}

	public float PsiTrueDeg {
		get { return psiTrueDeg; }
		set { psiTrueDeg = value; AddInput(PSI_TRUE_DEG, value); }
	}

	/// <summary>
	/// AircraftCore writes the latitude and longitude from cartToGeod of the transform position,
	/// cast from double to float.
	/// </summary>
	public float LatGcDeg {
		get { return latGcDeg; }
		set { latGcDeg = value; AddInput(LAT_GC_DEG, value); }
	}

	public float LongGcDeg {
		get { return longGcDeg; }
		set { longGcDeg = value; AddInput(LONG_GC_DEG, value); }
	}

	/// <summary>
	/// Receives the altitude from cartToGeod unchanged, as a double cast to float.
	/// </summary>
	public float HSlFt {
		get { return hSlFt; }
		set { hSlFt = value; AddInput(H_SL_FT, value); }
	}
	
	public float HAglFt {
		get { return hAglFt; }
		set { hAglFt = value; AddInput(H_AGL_FT, value); }
	}

	public float SeaLevelRadiusFt {
		get { return seaLevelRadiusFt; }
		set { seaLevelRadiusFt = value; AddInput(SEA_LEVEL_RADIUS_FT, value); }
	}

	public float TerrainElevationFt {
		get { return terrainElevationFt; }
		set { terrainElevationFt = value; AddInput(TERRAIN_ELEVATION_FT, value); }
	}

	public float VgFps {
		get { return vgFps; }
		set { vgFps = value; AddInput(VG_FPS, value); }
	}

	public float VtFps {
		get { return vtFps; }
		set { vtFps = value; AddInput(VT_FPS, value); }
	}

	public float VwBxFps {
		get { return vwBxFps; }
		set { vwBxFps = value; AddInput(VW_BX_FPS, value); }
	}

	public float VwByFps {
		get { return vwByFps; }
		set { vwByFps = value; AddInput(VW_BY_FPS, value); }
	}

	public float VwBzFps {
		get { return vwBzFps; }
		set { vwBzFps = value; AddInput(VW_BZ_FPS, value); }
	}

	public float VwNorthFps {
		get { return vwNorthFps; }
		set { vwNorthFps = value; AddInput(VW_NORTH_FPS, value); }
	}

	public float VwEastFps {
		get { return vwEastFps; }
		set { vwEastFps = value; AddInput(VW_EAST_FPS, value); }
	}

	public float VwDownFps {
		get { return vwDownFps; }
		set { vwDownFps = value; AddInput(VW_DOWN_FPS, value); }
	}

	public float VwMagFps {
		get { return vwMagFps; }
		set { vwMagFps = value; AddInput(VW_MAG_FPS, value); }
	}

	public float VwDirDeg {
		get { return vwDirDeg; }
		set { vwDirDeg = value; AddInput(VW_DIR_DEG, value); }
	}

	public float RocFps {
		get { return rocFps; }
		set { rocFps = value; AddInput(ROC_FPS, value); }
	}

	/// <summary>
	/// AircraftCore sets all three to 0.0 before initialization.
	/// </summary>
	public float UFps {
		get { return uFps; }
		set { uFps = value; AddInput(U_FPS, value); }
	}

	public float VFps {
		get { return vFps; }
		set { vFps = value; AddInput(V_FPS, value); }
	}

	public float WFps {
		get { return wFps; }
		set { wFps = value; AddInput(W_FPS, value); }
	}

	public float VnFps {
		get { return vnFps; }
		set { vnFps = value; AddInput(VN_FPS, value); }
	}

	public float VeFps {
		get { return veFps; }
		set { veFps = value; AddInput(VE_FPS, value); }
	}

	public float VdFps {
		get { return vdFps; }
		set { vdFps = value; AddInput(VD_FPS, value); }
	}

	public float GammaRad {
		get { return gammaRad; }
		set { gammaRad = value; AddInput(GAMMA_RAD, value); }
	}

	public float AlphaRad {
		get { return alphaRad; }
		set { alphaRad = value; AddInput(ALPHA_RAD, value); }
	}

	/// <summary>
	/// AircraftCore passes euler.x / RADTODEG here, so 30 degrees becomes 0.5236 rad.
	/// </summary>
	public float ThetaRad {
		get { return thetaRad; }
		set { thetaRad = value; AddInput(THETA_RAD, value); }
	}

	public float BetaRad {
		get { return betaRad; }
		set { betaRad = value; AddInput(BETA_RAD, value); }
	}

	/// <summary>
	/// Receives euler.z converted to radians.
	/// </summary>
	public float PhiRad {
		get { return phiRad; }
		set { phiRad = value; AddInput(PHI_RAD, value); }
	}

	/// <summary>
	/// Receives euler.y converted to radians. Unity reports Euler angles in the range 0 to 360, so
	/// 350 degrees arrives as 6.109, not -0.175.
	/// </summary>
	public float PsiTrueRad {
		get { return psiTrueRad; }
		set { psiTrueRad = value; AddInput(PSI_TRUE_RAD, value); }
	}

	public float LatGcRad {
		get { return latGcRad; }
		set { latGcRad = value; AddInput(LAT_GC_RAD, value); }
	}

	public float LongGcRad {
		get { return longGcRad; }
		set { longGcRad = value; AddInput(LONG_GC_RAD, value); }
	}

	/// <summary>
	/// The three rate setters are not called by AircraftCore, so these paths are only written if
	/// another caller sets them.
	/// </summary>
	public float PRadSec {
		get { return pRadSec; }
		set { pRadSec = value; AddInput(P_RAD_SEC, value); }
	}

	public float QRadSec {
		get { return qRadSec; }
		set { qRadSec = value; AddInput(Q_RAD_SEC, value); }
	}

	public float RRadSec {
		get { return rRadSec; }
		set { rRadSec = value; AddInput(R_RAD_SEC, value); }
	}
}
