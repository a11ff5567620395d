/// <summary>
/// Gauge whose needle shows the aircraft's VcKts velocity value.
/// </summary>
public class AirspeedIndicator : Gauge
{

    public override void Initialize()
    {

    }

    protected override float GetInput()
    {
        return aircraftCore.velocity.VcKts;
    }
}
