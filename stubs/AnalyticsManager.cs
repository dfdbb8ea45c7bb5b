// Stand-in for AnalyticsManager, the analytics service: keeps the events instead of sending them.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager instance;

	public List<string> sentEvents = new List<string> ();

	void Awake () {
		instance = this;
	}

	public void SendEvent (string category, string action, string label, long value) {
		sentEvents.Add (category + "/" + action + "/" + label + "/" + value);
	}
}
