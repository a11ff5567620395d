/// <summary>
/// Gauge whose needle shows the aircraft's HeadingTrueRad attitude value.
/// </summary>
public class HeadingIndicator : Gauge
{
    protected override float GetInput()
    {
        return aircraftCore.attitude.HeadingTrueRad;
    }
}
