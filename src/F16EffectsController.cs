/*
 * EffectsController subclass whose Update method does nothing.
 */
using UnityEngine;

public class F16EffectsController : EffectsController {
	
	void Update () {
	}
}
