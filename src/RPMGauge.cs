/// <summary>
/// Gauge showing PropellerRPM of engine engineNumber, which Initialize casts to PistonEngine,
/// throwing for other engine types.
/// </summary>
public class RPMGauge : Gauge
{
    public int engineNumber;

    PistonEngine engine;

    public override void Initialize()
    {
        engine = (PistonEngine)aircraftCore.propulsion.GetEngine(engineNumber);
    }

    protected override float GetInput()
    {
        return engine.PropellerRPM;
    }
}
