/*
 * Each frame copies the flight control system's normalized surface positions onto matching groups
 * of AeroSurface objects. Every surface in a group gets the same value, and each AeroSurface
 * applies its own maximum angle, axis and inverse flag, so one group can hold surfaces that
 * deflect differently.
 */
using UnityEngine;

public class StandardConfigAeroSurfaceEffects : AeroSurfaceEffects {
    public AeroSurface[] flaps;
    public AeroSurface[] leftAilerons;
    public AeroSurface[] rightAilerons;
    public AeroSurface[] elevators;
    public AeroSurface[] airbrakes;
    public AeroSurface[] rudder;
    public AeroSurface[] spoilers;

    private void Update () {
        // Reads the aircraft core that SystemEffects shares statically across all effects
        // components.
        foreach (AeroSurface surface in flaps) {
            surface.setPosition (aircraft.fcs.FlapPosNorm);
        }
        foreach (AeroSurface surface in leftAilerons) {
            surface.setPosition (aircraft.fcs.LeftAileronPosNorm);
        }
        foreach (AeroSurface surface in rightAilerons) {
            surface.setPosition (aircraft.fcs.RightAileronPosNorm);
        }
        foreach (AeroSurface surface in elevators) {
            surface.setPosition (aircraft.fcs.ElevatorPosNorm);
        }
        foreach (AeroSurface surface in airbrakes) {
            surface.setPosition (aircraft.fcs.SpeedbrakePosNorm);
        }
        foreach (AeroSurface surface in rudder) {
            surface.setPosition (aircraft.fcs.RudderPosNorm);
        }
        foreach (AeroSurface surface in spoilers) {
            surface.setPosition (aircraft.fcs.SpoilerPosNorm);
        }
    }
}
