/// <summary>
/// Proportional, integral and derivative terms of the error between setpoint and actual value.
/// </summary>
[System.Serializable]
public class PIDController {
	public float pFactor;
	public float iFactor;
	public float dFactor;

	private float integral;
	private float lastError;

	public PIDController() {
	}

	public PIDController(float p, float i, float d) {
		pFactor = p;
		iFactor = i;
		dFactor = d;
	}

	public float Update(float setpoint, float actual, float timeFrame) {
		float error = setpoint - actual;
		integral += error * timeFrame;
		float derivative = (error - lastError) / timeFrame;
		lastError = error;
		return error * pFactor + integral * iFactor + derivative * dFactor;
	}

	public void reset() {
		integral = 0;
		lastError = 0;
	}
}
