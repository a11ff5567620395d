/// <summary>
/// Holds one set of elevator, aileron, rudder and taxi axis values and formats them as a labelled,
/// tab-separated line.
/// </summary>
public class AircraftSteerInputs {

	public float elevators;//elevator axis
	public float ailerons;//aileron stickPosition
	public float rudder;//rudder axis
	public float taxi;//taxi axis

	public AircraftSteerInputs (float elevators, float ailerons, float rudder, float taxi) {
		this.elevators = elevators;
		this.ailerons = ailerons;
		this.rudder = rudder;
		this.taxi = taxi;
	}

	override public string ToString() {
		return "Elevators : " + elevators + "\tAilerons : " + ailerons + "\tRudder : " + rudder + "\tTaxi : " + taxi;
	}
}
