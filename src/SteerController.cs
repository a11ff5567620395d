using UnityEngine;

/// <summary>
/// This controller handles proper updating of
/// input parameters and processing so that they can be used by aircraft. This
/// way aircraft don't need to contain redundant input logic, and can also expose
/// custom parameters, thresholds, etc for each aircraft type.
/// </summary>
public abstract class SteerController :Entity {

	//input flags
	protected float elevator;
	protected float ailerons;
	protected float rudder;
	protected float taxi;
	public bool accumulative;
	public GameObject stickView;
	public float sensitivity=1.0f;  //Extra sensitivity for sensing tilt,useful for android
	
	protected override void Initialize()
	{
		
	}
	

	public AircraftSteerInputs GetSteerControls()
	{
		// Snapshot of the values written by the most recent InputUpdate.
		return new AircraftSteerInputs(this.elevator, this.ailerons, this.rudder, this.taxi);
	}


	/// <summary>
	/// Called once at the start of game to set up reactive elements of the input
	/// system. E.g. when tilting the device needs to know whats the zero mark.
	/// </summary>
	protected abstract void InitializeSteerController();

	/// <summary>
	/// Called every frame to update the control inputs.
	/// </summary>
	protected abstract void InputUpdate();


	void Update()
	{
	  // stickView doubles as the init flag. While no "StickView" object exists, every frame
	  // searches again and reruns InitializeSteerController.
	  if(stickView==null)
	   {
		stickView=GameObject.Find("StickView");
		InitializeSteerController();
		}

	  InputUpdate();
	}
}
