using UnityEngine;

/// <summary>
/// The corners of the area a joystick's texture may move in.
/// </summary>
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
