// Stand-in for the NGUI interface kit (a Unity plug-in that can't be had): only the members the
// game calls. Nothing is drawn; values are kept so a run can read them.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISlider : MonoBehaviour {
	public delegate void OnValueChange(float val);

	public OnValueChange onValueChange;
	public Transform thumb;

	float mValue = 1f;

	/// <summary>
	/// Kept within 0..1; setting a new value fires onValueChange.
	/// </summary>
	public float sliderValue {
		get { return mValue; }
		set {
			float val = Mathf.Clamp(value, 0f, 1f);
			if (mValue != val) {
				mValue = val;
				if (onValueChange != null) onValueChange(val);
			}
		}
	}
}

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
}

public class UIEventListener : MonoBehaviour {
	public delegate void BoolDelegate(GameObject go, bool state);

	public BoolDelegate onPress;

	void OnPress(bool isPressed) {
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
