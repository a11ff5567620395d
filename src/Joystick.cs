using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On-screen stick or touch pad. After the dead zone, position lies in -1..1 on each axis.
/// </summary>
[RequireComponent(typeof (GUITexture))]
public class Joystick : MonoBehaviour
{
	private static readonly String joysticksTag = "joystick";

	/// <summary>
	/// Resets the Joystick component (gets called when first attached to a gameObject in the edit view and on RESET)
	/// </summary>
	private void Reset()
	{
		try
		{
			// Setting a tag the Tag Manager lacks throws. The error is logged, then rethrown.
			tag = joysticksTag;
		}
		catch (Exception)
		{
			Debug.LogError("The \"" + joysticksTag + "\" tag has not yet been defined in the Tag Manager.");
			throw;
		}
	}

	public bool touchPad;
	public bool fadeGUI;
	public bool normalize;
	public Rect touchZone;

	public Vector2 deadZone = Vector2.zero;
	public int tapCount = -1;

	private int lastFingerId = -1;
	private float tapTimeWindow;
	private Vector2 fingerDownPos;
	private float firstDeltaTime;
	
	private GUITexture gui;
	private Rect defaultRect;
	private Boundary guiBoundary = new Boundary();
	private Vector2 guiTouchOffset;
	private Vector2 guiCenter;

	private static bool enumeratedJoysticks;
	private static List<Joystick> joysticks;
	private static readonly float tapTimeDelta = .3f;

	//PUBLIC PROPERTIES

	/// <summary>
	/// Whether a finger is currently latched onto this Joystick.
	/// </summary>
	public bool isFingerDown
	{
		get { return (lastFingerId != -1); }
	}

	/// <summary>
	/// Releases this Joystick if the given finger is the one latched onto it.
	/// </summary>
	public int latchedFinger
	{
		set
		{
			if (lastFingerId == value)
				Restart();
		}
	}

	/// <summary>
	/// Gets the position of touch (private set).
	/// </summary>
	/// <value>
	/// The position.
	/// </value>
	public Vector2 position { get; private set; }

	void Awake()
	{
		gui = GetComponent<GUITexture>();
		if (gui.texture == null)
		{
			Debug.LogError("Joystick object requires a valid texture!");
			gameObject.SetActive(false);
			return;
		}

		// If we need to enumerate Joysticks ... do so here.
		if (!enumeratedJoysticks || !joysticks.Contains(this))
		{
			try
			{
				// A Joystick that wakes outside this static list builds it again, so a new scene's
				// joysticks replace those of the last. Only objects tagged at that moment are
				// included, and only they get released when another joystick latches a finger.
				var joyObjects = GameObject.FindGameObjectsWithTag(joysticksTag);
				joysticks = new List<Joystick>(joyObjects.Length);
				foreach (var joyObj in joyObjects)
				{
					var joy = joyObj.GetComponent<Joystick>();
					if (joy == null) throw new NullReferenceException("Joystick gameObject found without a suitable Joystick component.");
					joysticks.Add(joy);
				}
				enumeratedJoysticks = true;
			}
			catch (Exception e)
			{
				Debug.LogError("Error collecting Joystick objects: " + e.Message);
				throw;
			}
		}

		// SETUP DEFAULT CONFIGURATION
		SetDefaultRect(gui.pixelInset);
	}

	public void SetDefaultRect(Rect rect)
	{
		defaultRect = rect;
		// transform.position is taken as a screen fraction, added to the pixel rect, then zeroed
		// so the inset alone places the texture. With x 0.1 on a 1000 px screen, 100 px is added.
		defaultRect.x += transform.position.x*Screen.width;
		defaultRect.y += transform.position.y*Screen.height;

		transform.position = new Vector3(0.0f, 0.0f, transform.position.z);

		if (touchPad)
		{
			touchZone = defaultRect;
		}
		else
		{
			guiTouchOffset.x = defaultRect.width*0.5f;
			guiTouchOffset.y = defaultRect.height*0.5f;

			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;

			// The inset may move half its size either way. Width 100 at x 50 clamps x to 0..100
			// around centre 100, so position runs from -1 to 1.
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
		}
	}

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}

	public void Restart()
	{
		gui.pixelInset = defaultRect;
		
		lastFingerId = -1;
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;

		if (touchPad && fadeGUI)
			gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.005f);
	}

	void Update()
	{
		// Check to make sure our touch count hasn't been reset to zero 
		// If it has, we assume that we've missed touch events due to an orientation change

		var touchCount = Input.touchCount;

		// Taps inside this countdown add to tapCount. Once it runs out, the count drops to 0.
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;

		if (touchCount == 0)
		{
			Restart();
		}
		else
		{
			for (int i = 0; i < touchCount; i++)
			{
				var curTouch = Input.GetTouch(i);
				var guiTouchPos = curTouch.position - guiTouchOffset;

				bool shouldLatchFinger = false;
				if (touchPad && touchZone.Contains(curTouch.position))
				{
					shouldLatchFinger = true;
				}
				else if (gui.HitTest(curTouch.position))
				{
					shouldLatchFinger = true;
				}

				if (shouldLatchFinger)
				{
					// Latches only a finger not already held. A touch pad records where it first
					// landed as the origin for relative motion.
					if (lastFingerId == -1 || lastFingerId != curTouch.fingerId)
					{
						if (touchPad)
						{
							if (fadeGUI)
								gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.025f);

							lastFingerId = curTouch.fingerId;
							fingerDownPos = curTouch.position;
						}
						
						lastFingerId = curTouch.fingerId;
						
						if (tapTimeWindow > 0)
						{
							tapCount++;
						}
						else
						{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						
						// Releases this finger from every other joystick, so one finger drives
						// only one.
						foreach (var item in joysticks)
						{
							if (item == this) continue;
							item.latchedFinger = curTouch.fingerId;
						}
					}
				}

				if (lastFingerId == curTouch.fingerId)
				{
					// Should we track the tap count?
					if (curTouch.tapCount > tapCount)
						tapCount = curTouch.tapCount;

					if (touchPad)
					{
						// Offset from the finger-down point, scaled so half the zone reaches ±1.
						// In a 200 px wide zone, 50 px right gives 0.5.
						position = new Vector2(
							Mathf.Clamp((curTouch.position.x - fingerDownPos.x) / (touchZone.width / 2), -1, 1),
							Mathf.Clamp((curTouch.position.y - fingerDownPos.y) / (touchZone.height / 2), -1, 1));
					}
					else
					{
						gui.pixelInset = new Rect(Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x, guiBoundary.max.x),
							Mathf.Clamp(guiTouchPos.y, guiBoundary.min.y, guiBoundary.max.y),
							gui.pixelInset.width, gui.pixelInset.height);
                    }

					if (curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled)
						Restart();
				}
			}
		}

		if (!touchPad)
		{
			position = new Vector2((gui.pixelInset.x + guiTouchOffset.x - guiCenter.x)/guiTouchOffset.x,
				(gui.pixelInset.y + guiTouchOffset.y - guiCenter.y)/guiTouchOffset.y);
		}

		// COMPENSATE FOR DEAD ZONE
		float absJoyPosX = Mathf.Abs(position.x);
		float absJoyPosY = Mathf.Abs(position.y);

		// With normalize, the range beyond the dead zone is stretched back to 0..1. Dead zone 0.2
		// and |x| 0.6 give 0.5.
		if (absJoyPosX < deadZone.x)
			position = new Vector2(0, position.y);
		else if (normalize)
			position = new Vector2(Mathf.Sign(position.x) * (absJoyPosX - deadZone.x) / (1 - deadZone.x), position.y);

		if (absJoyPosY < deadZone.y)
			position = new Vector2(position.x, 0);
		else if (normalize)
			position = new Vector2(position.x, Mathf.Sign(position.y) * (absJoyPosY - deadZone.y) / (1 - deadZone.y));
	}
}
