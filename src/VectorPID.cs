/*
 * Wraps three separate PID controllers, one per axis, so a Vector3 setpoint is tracked component
 * by component, with equal gains when set through the three-argument constructor or SetPID.
 */
using UnityEngine;

[System.Serializable]
public class VectorPID {
	
	private PIDController pidX;
	private PIDController pidY;
	private PIDController pidZ;
	
	public VectorPID()
	{
		pidX = new PIDController();
		pidY = new PIDController();
		pidZ = new PIDController();
	}
	
	public VectorPID(float p,float i,float d)
	{
		pidX = new PIDController(p,i,d);
		pidY = new PIDController(p,i,d);
		pidZ = new PIDController(p,i,d);
	}
	
	public void SetPID(float p,float i,float d)
	{
		pidX.pFactor = pidY.pFactor = pidZ.pFactor = p;
		pidX.iFactor = pidY.iFactor = pidZ.iFactor = i;
		pidX.dFactor = pidY.dFactor = pidZ.dFactor = d;
	}
	
	/// <summary>
	/// Each component goes to its own controller, so setpoint.x and actual.x affect only the
	/// returned x, and likewise for y and z.
	/// </summary>
	public Vector3 Update(Vector3 setpoint,Vector3 actual,float timeFrame)
	{
		float x = pidX.Update(setpoint.x, actual.x, timeFrame);
		float y = pidY.Update(setpoint.y, actual.y, timeFrame);
		float z = pidZ.Update(setpoint.z, actual.z, timeFrame);
		return new Vector3(x,y,z);
	}
	
	public void reset()
	{
		pidX.reset();
		pidY.reset();
		pidZ.reset();
	}
}
