/// <summary>
/// Gauge showing the chosen tank's ContentLbs divided by 6.7; Initialize finds the tank.
/// </summary>
public class FuelGauge : Gauge
{
    public int tankNumber;

    FuelTank tank;

    public override void Initialize()
    {
        tank = aircraftCore.propulsion.GetFuelTank(tankNumber);
    }

    protected override float GetInput()
    {
        return tank.ContentLbs / 6.7f;
    }
}
