using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SimInputSystem : SimSystem {
	/// <summary>
	/// Lets UpdateInputs skip the queue on steps with no new commands.
	/// </summary>
	bool inputCacheUpdated;
	
	/// <summary>
	/// Inputs waiting to be passed to the sim
	/// </summary>
	Queue<SimInput> inputQueue = new Queue<SimInput>();
	
	protected SimInputSystem() {
	}

	/// <summary>
	/// Adds the value to be sent to the sim next frame
	/// </summary>
	/// <param name="prop">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="val">
	/// A <see cref="System.Object"/>
	/// </param>
	protected void AddInput(string prop, object val) {
		// Each set is queued, never merged. Two sets of the same property in one step are applied
		// in order, and the last one wins.
		SimInput input = new SimInput(prop, val);
		inputQueue.Enqueue(input);
		inputCacheUpdated = true;
	}

	/// <summary>
	/// Sends queued inputs in the order they were added, then empties the queue. The type is picked
	/// from the boxed value. Any type other than float, int, double or bool is only logged and
	/// dropped.
	/// </summary>
	public void UpdateInputs()
	{
		if(inputCacheUpdated) {
			foreach(SimInput input in inputQueue) {
				if(input.val is float)
					SetFloat(input.property, (float)input.val);
				else if(input.val is int)
					SetInt(input.property, (int)input.val);
				else if(input.val is double)
					SetDouble(input.property, (double)input.val);
				else if(input.val is bool)
					SetBoolean(input.property, (bool)input.val);
				else
					Debug.LogWarning("SimInputSystem: Unknown Input type");		
			}
			// The queue is cleared even when some inputs were dropped, so unsent commands are not
			// retried.
			inputQueue.Clear();
			inputCacheUpdated =  false;
		}
	}
	
	protected class SimInput {
		public string property;
		public object val;
		
		public SimInput(string prop, object v) {
			property = prop;
			val = v;
		}
		
		public override string ToString() {
			return "SimInput:  " + property + " - " + val;
		}
	}

}
