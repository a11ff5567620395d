using System.Collections.Generic;

/// <summary>
/// The choices offered by the settings screens.
/// </summary>
public static class ConfigListener {
	public static List<string> GetQualityOptions() {
		return new List<string> { "LOW", "MEDIUM", "HIGH" };
	}

	public static List<string> GetInputOptions() {
		return new List<string> { "KEYBOARD", "JOYPAD", "TILT" };
	}
}
