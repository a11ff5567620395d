/*
 * Lets the native flight model query the Unity scene for ground. InitializeCallbacks records the
 * aircraft transform and the terrain layer mask, then hands two delegates to the native library.
 * An altitude query returns the aircraft's own altitude. A ground query turns the geodetic point
 * into a scene position and ray-casts down, then up, against the terrain layers; the hit becomes
 * an AGLCallbackInfo with the height in feet, a geodetic contact point and a remapped normal.
 */
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Sequential layout keeps the fields in declared order for marshalling to native code; all ten are
/// doubles, and velocity is always returned as zero.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class AGLCallbackInfo {
	public double agl = 0.0f;
	//thoses values are for asynchronus ground reaction
	public double contact0 = 0.0f;
	public double contact1 = 0.0f;
	public double contact2 = 0.0f;
	public double normal0 = 0.0f;
	public double normal1 = 0.0f;
	public double normal2 = 0.0f;
    //v in fps
	public double velocity0 = 0.0f;
	public double velocity1 = 0.0f;
	public double velocity2 = 0.0f;
}

public class GroundCallback : MonoBehaviour {
	private static int layermask;
	/// <summary>
	/// The static references keep both delegates reachable while native code holds their pointers.
	/// </summary>
	public static fnAltitudeCallback altCallback = null;
	public static fnAGLCallback aglCallback = null;

    //Transform de l'objet avion dans la scene
    public static Transform aircraft;
    
    ///C++ to CS interop
	[DllImport ("jsbinterface", EntryPoint = "setupAltCallback", CallingConvention = CallingConvention.Cdecl)]
	public static extern void setupAltCallback(fnAltitudeCallback callback);
	[DllImport ("jsbinterface", EntryPoint = "setupAGLCallback", CallingConvention = CallingConvention.Cdecl)]
	public static extern void setupAGLCallback(fnAGLCallback callback);

    public static double GetAltitude(double lat, double lon) {
		// Both arguments are ignored, so the result is the aircraft's own altitude, not the
		// terrain height.
		double alt = AircraftLocation.Geod.cartToGeod(aircraft.position).altitude;
		Debug.Log("GroundCallback.GetAltitude() : altitude : " + alt);
		return alt;
	}//GetAltitude
	
	public static AGLCallbackInfo GetAGLevel(double lat, double lon, double alt) {
		AircraftLocation.Geod geo = new AircraftLocation.Geod(lat, lon, alt);

		Vector3 pos = AircraftLocation.Geod.geodToCart(geo);
		RaycastHit hit;
		// Ground below gives a positive height; ground found only above, meaning the point is
		// under the terrain, gives a negative one.
		if (Physics.Raycast(pos, -Vector3.up, out hit, 50000.0f, layermask)) {
			return SetHitData(hit, true);
		}
		else if (Physics.Raycast(pos, Vector3.up, out hit, 50000.0f, layermask)) {
			return SetHitData(hit, false);
		}
		// With no hit within 50000 units in either direction, every field is zero.
		return new AGLCallbackInfo();
	}//GetAGLevel

	private static AGLCallbackInfo SetHitData(RaycastHit hit, bool down) {
		AGLCallbackInfo info = new AGLCallbackInfo();

		if (down) {
			// Multiplying the ray distance by 3.28084 converts metres to feet, so 10 m gives 32.8
			// ft.
			info.agl = (hit.distance) * 3.28084;
		}
		else {
			info.agl = -(hit.distance * 3.28084);
		}

		AircraftLocation.Geod geo = AircraftLocation.Geod.cartToGeod(hit.point);

		info.contact0 = geo.lattitude;
		info.contact1 = geo.longitude;
		info.contact2 = geo.altitude;

		// Scene axes are remapped: z, x and negated y fill the three normal slots in that order.
		info.normal0 = hit.normal.z;
		info.normal1 = hit.normal.x;
		info.normal2 = -hit.normal.y;

		info.velocity0 = 0.0f;
		info.velocity1 = 0.0f;
		info.velocity2 = 0.0f;

		return info;
	}//SetHitData

	public static void InitializeCallbacks(Transform target) {
		layermask = LayerSettings.getTerrainLayerMask();
		aircraft = target;

		// The null checks install each callback only on the first call; later calls only replace
		// the transform and the layer mask.
		if (altCallback == null) {
			altCallback = new fnAltitudeCallback(GetAltitude);
			setupAltCallback(altCallback);
		}
		if (aglCallback == null) {
			aglCallback = new fnAGLCallback(GetAGLevel);
			setupAGLCallback(aglCallback);
		}
	}

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate double fnAltitudeCallback(double lat, double lon);
	
    //Lancé à chaque cycle de simulation par JSBsim pour connaître la position du sol sur lequel l'avion doit être positionné.  
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate AGLCallbackInfo fnAGLCallback(double lat, double lon, double alt);
}
