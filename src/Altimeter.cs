/// <summary>
/// Gauge showing the HSlFt location value divided by divisionFactor.
/// </summary>
public class Altimeter : Gauge
{
    public float divisionFactor = 10f;
    protected override float GetInput()
    {
        return aircraftCore.location.HSlFt / divisionFactor;
    }
}
