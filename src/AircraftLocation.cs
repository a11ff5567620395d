/*
 * Mirrors the aircraft's position from the flight model and turns it into a Unity vector.
 * UpdateOutputs reads five position properties with GetFloat and caches them in fields. It then
 * packs latitude, longitude and altitude into a Geod and converts that with Geod.geodToCart into
 * LocationVector. The getters only return values from the last UpdateOutputs call, so they read
 * zero until that call has run once.
 */
using UnityEngine;

/// <summary>
/// Small container to hold Aircraft location data
/// </summary>
public class AircraftLocation : SimSystem {

	#region Constants
	const string EPA_RAD = "position/epa-rad";
	const string H_SL_FT = "position/h-sl-ft";
	const string H_SL_METERS = "position/h-sl-meters";
	const string LAT_GC_RAD = "position/lat-gc-rad";
	const string LONG_GC_RAD = "position/long-gc-rad";
	const string LAT_GC_DEG = "position/lat-gc-deg";
	const string LONG_GC_DEG = "position/long-gc-deg";
	const string LAT_GEOD_RAD = "position/lat-geod-rad";
	const string LAT_GEOD_DEG = "position/lat-geod-deg";
	const string GEOD_ALT_FT = "position/geod-alt-ft";
	const string H_AGL_FT = "position/h-agl-ft";
	const string RADIUS_TO_VEHICLE_FT = "position/radius-to-vehicle-ft";
	const string TERRAIN_ELEVATION_ASL_FT = "position/terrain-elevation-asl-ft";
	const string DISTANCE_FROM_START_LON_MT = "position/distance-from-start-lon-mt";
	const string DISTANCE_FROM_START_LAT_MT = "position/distance-from-start-lat-mt";
	const string DISTANCE_FROM_START_MAG_MT = "position/distance-from-start-mag-mt";
	#endregion
	#region Public Properties
	Vector3 locationVector;
	
	float hSlFt;
	float latGcDeg;
	float longGcDeg;
	float geodAltFt;
	float hAglFt;
	#endregion

	/// <summary>
	/// Plain latitude, longitude and altitude triple, with static conversions to and from the Unity
	/// vector layout: x is longitude, y is altitude and z is latitude.
	/// </summary>
	public class Geod {
		public double lattitude;
		public double longitude;
		public double altitude;
		
		public Geod(double lat, double lon, double alt) {
			lattitude = lat;
			longitude = lon;
			altitude = alt;
		}
		
		static double MULT = 110574.0;

		/// <summary>
		/// Scales both angles by the same MULT factor and divides altitude by 3.28084, which turns
		/// feet into meters; for example latitude 0.5, longitude 0 and altitude 3280.84 give (0,
		/// 1000, 55287).
		/// </summary>
		public static Vector3 geodToCart(Geod geod) {
			double z = geod.lattitude * MULT;
			double x = geod.longitude * MULT;
			double y = (geod.altitude/3.28084);
			
			return new Vector3( (float)x, (float)y, (float)z);
		}
		
		/// <summary>
		/// Inverse of geodToCart: it divides by MULT and multiplies by 3.28084, so a vector from
		/// geodToCart returns the input values apart from float rounding.
		/// </summary>
		public static Geod cartToGeod(Vector3 cart) {
			/**
			 * Vector x = longitude
			 * Vector y = altitude
			 * Vector z = lattitude
			 */
			double lat = cart.z/MULT;
			double lon = cart.x/MULT;
			double alt = cart.y*3.28084;
			
			return new Geod(lat, lon, alt);
		}

		public override string ToString() {
			return "Lat- " + lattitude + "  Long- " + longitude + "  Alt- " + altitude;
		}
	}
	
	
	public AircraftLocation () {
		
	}

	/// <summary>
	/// The fields must be assigned before the Geod is built, because the Geod constructor reads
	/// them back through the LatGcDeg, LongGcDeg and GeodAltFt getters.
	/// </summary>
	public override void UpdateOutputs () {
		hSlFt = GetFloat(H_SL_FT);
		latGcDeg = GetFloat(LAT_GC_DEG);
		longGcDeg = GetFloat(LONG_GC_DEG);
		geodAltFt = GetFloat(GEOD_ALT_FT);
		hAglFt = GetFloat(H_AGL_FT);
		
		Geod g = new Geod(LatGcDeg, LongGcDeg, GeodAltFt);
		
		locationVector = Geod.geodToCart(g);
	}
	
	#region Properties
	public Vector3 LocationVector {
		get {
			return locationVector;
		}
	}
		
	public float HSlFt {
		get {
			return hSlFt;
		}
	}
	
	public float LatGcDeg {
		get {
			return latGcDeg;
		}
	}
	
	public float LongGcDeg {
		get {
			return longGcDeg;
		}
	}
	
	public float GeodAltFt {
		get {
			return geodAltFt;
		}
	}
	
	public float HAglFt {
		get {
			return hAglFt;
		}
	}
	#endregion
}
