/*
 * Persists a UISlider's value in PlayerPrefs under keyName: the value is restored when enabled
 * (default 0.5), tracked through onValueChange, and saved when disabled or when SaveValue is
 * called.
 */
using UnityEngine; 

[RequireComponent(typeof(UISlider))] public class DUISavedSlider : MonoBehaviour {
    public string keyName ;
    private UISlider mSlider ;
    private float sliderValue = 0.5f ;

    // Use this for initialization
    private void Awake () {
        // Get it 
        mSlider = GetComponent<UISlider>() ;
        if (mSlider != null ) {
            mSlider.onValueChange += ValueChange ;
        }
    }
    
    // Restore the value saved 
    private void OnEnable()
    {
        if (mSlider != null) {
            mSlider.sliderValue = PlayerPrefs.GetFloat(keyName, 0.5f) ;
            // Syncing here means a disable with no change in between saves the restored value.
            sliderValue = mSlider.sliderValue;
        }
    }

    void OnDisable() {
        if ( mSlider != null ) {
            SaveValue() ;
        }
    }
    
    void ValueChange(float val) {
        sliderValue = val ;
    }
    
    public void SaveValue()
    {
        PlayerPrefs.SetFloat(keyName, sliderValue);
    }
}
