// Stand-in for the Flurry analytics agent (a plug-in and service that can't be had): records and
// logs each session and event, and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent {
	static FlurryAgent instance;

	public readonly List<string> records = new List<string>();

	public static FlurryAgent Instance {
		get {
			if (instance == null) instance = new FlurryAgent();
			return instance;
		}
	}

	void Record(string record) {
		records.Add(record);
		Debug.Log("Flurry: " + record);
	}

	public void onStartSession(string apiKey) {
		Record("startSession");
	}

	public void onEndSession() {
		Record("endSession");
	}

	public void logEvent(string eventId) {
		Record("event " + eventId);
	}

	public void logEvent(string eventId, bool timed) {
		Record((timed ? "timedEvent " : "event ") + eventId);
	}

	public void endTimedEvent(string eventId) {
		Record("endTimedEvent " + eventId);
	}
}
