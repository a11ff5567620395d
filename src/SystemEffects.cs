using UnityEngine;

/// <summary>
/// The aircraft core is static and shared by every effect instance. SetAircraftCore must be called
/// before any subclass reads it.
/// </summary>
public abstract class SystemEffects : EntitySystem{
    protected static AircraftCore aircraft;
    
    //Setter that initializes the field
    public static void SetAircraftCore(AircraftCore ac) {
        aircraft = ac;
    }
}
