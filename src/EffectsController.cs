/*
 * Hands out the per-aircraft effects components assigned in the Inspector; each getter returns its
 * field as is, null when that slot is left empty.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour {
    private AircraftCore aircraftCore;
    public GearEffects gearEffects;
    public EngineEffects engineEffects;
    public AeroSurfaceEffects aeroEffects;
    public CrashEffects crashEffects;

    public GearEffects GetGearEffects () {
        return gearEffects;
    }

    public EngineEffects GetEngineEffects () {
        return engineEffects;
    }

    public AeroSurfaceEffects GetAeroEffects () {
        return aeroEffects;
    }

    public CrashEffects GetCrashEffects () {
        return crashEffects;
    }
}
