using UnityEngine;

/// <summary>
/// Cockpit interface system. The aircraft is static and shared by every instance, like
/// SystemEffects; the controller sets both before the interface is instantiated.
/// </summary>
public abstract class AircraftUI : EntitySystem {
	protected static AircraftCore aircraftCore;
	protected static AircraftController aircraftController;

	public static void SetAircraftCore(AircraftCore core) {
		aircraftCore = core;
	}

	public static void SetAircraftController(AircraftController controller) {
		aircraftController = controller;
	}
}
