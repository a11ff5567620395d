using UnityEngine; 

[RequireComponent(typeof(UISlider))] public class UISliderLerpToHome : MonoBehaviour
{
	UISlider slider;
	bool thumbPressed;

	//What the slider should lerp toward
	public float sliderHome = 0.5f;
	
	//The speed at which it should lerp 
	public float returnSpeed = 1f;
	
	//NGUI Listener to determine if the thumb is beign pressed, set to true if so. 
	void Start () 
	{
		slider = GetComponent<UISlider>();
    
		UIEventListener.Get(slider.thumb.gameObject).onPress += OnPressThumb;
		// Pressing the track also pauses the return.
		UIEventListener.Get(slider.gameObject).onPress += OnPressThumb; 
	}
	
	//Performing the lerp, with the void OnPressThumb returning the bool thumbPressed which will prevent it from lerping while its being dragged. 
	void Update()
	{            
		if(!thumbPressed)
		{    
			// Lerp only covers a fraction of the remaining gap each frame, so it never lands
			// exactly on home; this band stops it once within 0.001.
			if (slider.sliderValue > sliderHome-0.001f && slider.sliderValue < sliderHome+0.001f) {
				return ;
			}
			// At 60 fps with returnSpeed 1, each frame closes about 1/60 of the remaining gap.
			slider.sliderValue = Mathf.Lerp(slider.sliderValue, sliderHome, Time.deltaTime * returnSpeed);
		} 
	}
	
	//Set a temp bool conditional for pressing the thumbslider to true. 
	void OnPressThumb(GameObject go, bool pressed)
	{
		thumbPressed = pressed;
	}

}
