using UnityEngine;

/// <summary>
/// Base for surface animation. Subclasses map FCS positions onto the model's parts.
/// </summary>
public abstract class AeroSurfaceEffects : SystemEffects {
    //To be implemented in inherited class depending on the configuration of the aircraft
}
