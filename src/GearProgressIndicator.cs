/*
 * Copies the gear's GearPosNorm into a slider each frame, as one minus it when invert is set.
 */
using UnityEngine;

public class GearProgressIndicator : AircraftUI
{

    public UISlider gearProgressBar;
    public bool invert = false;

    private void Update()
    {
        if (invert)
        {
            gearProgressBar.sliderValue = 1f - aircraftCore.gear.GearPosNorm;
        }
        else
        {
            gearProgressBar.sliderValue = aircraftCore.gear.GearPosNorm;
        }
    }
}
