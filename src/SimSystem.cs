using UnityEngine;
using System.Collections;

/// <summary>
/// Subset of aircraft state codified into a system that can be
/// updated in the FixedUpdate()
/// </summary>
public abstract class SimSystem {
	protected SimSystem() {
	}
	
	public abstract void UpdateOutputs();

	/// <summary>
	/// Composite systems override this to add their children too.
	/// </summary>
	public virtual void RegisterSystems(ArrayList systemsList) {
		systemsList.Add(this);
	}

	/// <summary>
	/// Gets the boolean.
	/// </summary>
	/// <returns>
	/// The boolean.
	/// </returns>
	/// <param name='prop'>
	/// Property.
	/// </param>
	protected bool GetBoolean(string prop) {
		// Properties are stored as double, so the boolean is a threshold: 0.5 or below is false,
		// so 0.5 itself reads as false.
		double val = JSB.GetProperty(prop);
		if(val > 0.5) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the double.
	/// 
	/// Float gets returned in double
	/// </summary>
	/// <returns>
	/// The double.
	/// </returns>
	/// <param name='prop'>
	/// Property.
	/// </param>
	protected double GetDouble(string prop) {
		return JSB.GetProperty(prop);		
	}

	/// <summary>
	/// Gets the float.
	/// </summary>
	/// <returns>
	/// The float.
	/// </returns>
	/// <param name='prop'>
	/// Property.
	/// </param>
	protected float GetFloat(string prop) {
		// Narrowing to float loses precision on large or fine values such as angles in radians.
		double val = JSB.GetProperty(prop);
		return (float)val;
	}

	/// <summary>
	/// Gets the int.
	/// </summary>
	/// <returns>
	/// The int.
	/// </returns>
	/// <param name='prop'>
	/// Property.
	/// </param>
	protected int GetInt(string prop) {
		double val = JSB.GetProperty(prop);
		
		// Rounds down, not toward zero: -1.5 gives -2 and 2.9 gives 2.
		return Mathf.FloorToInt( (float)val);		
	}

	/// <summary>
	/// Sets the boolean.
	/// </summary>
	/// <param name='prop'>
	/// Property.
	/// </param>
	/// <param name='val'>
	/// Value.
	/// </param>
	protected void SetBoolean(string prop, bool val) {
		// A boolean is written as 1.0 or 0.0, which GetBoolean reads back correctly.
		if(val == true) {
			JSB.SetProperty(prop, 1.0);
		} else {
			JSB.SetProperty(prop, 0.0);
		}
	}

	/// <summary>
	/// Sets the double.
	/// </summary>
	/// <param name='prop'>
	/// Property.
	/// </param>
	/// <param name='val'>
	/// Value.
	/// </param>
	protected void SetDouble(string prop, double val) {
		JSB.SetProperty(prop, val);
	}

	/// <summary>
	/// Sets the float.
	/// </summary>
	/// <param name='prop'>
	/// Property.
	/// </param>
	/// <param name='val'>
	/// Value.
	/// </param>
	protected void SetFloat(string prop, float val) {
		// The float is widened to double on the way in.
		JSB.SetProperty(prop, val);
	}

	/// <summary>
	/// Sets the int.
	/// </summary>
	/// <param name='prop'>
	/// Property.
	/// </param>
	/// <param name='val'>
	/// Value.
	/// </param>
	protected void SetInt(string prop, int val) {
		JSB.SetProperty(prop, val);
	}
}
