using System;
using UnityEngine;

/// <summary>
/// Counts down totalTime in real time. The end of the wait is kept in PlayerPrefs under the
/// object's name, so a wait goes on across restarts and ends even when it ran out meanwhile.
/// </summary>
public class ClockManager : MonoBehaviour {

	public delegate void ClockEvent ();
	public event ClockEvent OnRestart;
	public event ClockEvent OnFinishWait;

	[HeaderAttribute ("Wait Time")]
	public int hours = 1;
	public int minutes = 0;
	public int seconds = 0;

	public TimeSpan totalTime {
		get { return new TimeSpan (hours, minutes, seconds); }
	}

	string EndKey {
		get { return "ClockEnd_" + gameObject.name; }
	}

	// Starts a new wait of totalTime from now
	public void RestartTime () {
		PlayerPrefs.SetString (EndKey, DateTime.UtcNow.Add (totalTime).Ticks.ToString ());
		if (OnRestart != null) OnRestart ();
	}

	// The time left, zero when no wait runs or it has run out
	TimeSpan TimeLeft () {
		string end = PlayerPrefs.GetString (EndKey);
		TimeSpan left = end == "" ? TimeSpan.Zero : new DateTime (long.Parse (end)) - DateTime.UtcNow;
		return left > TimeSpan.Zero ? left : TimeSpan.Zero;
	}

	// The time left as hh:mm:ss
	public string GetCurrentTime () {
		TimeSpan left = TimeLeft ();
		return ((int) left.TotalHours).ToString ("00") + left.ToString (@"\:mm\:ss");
	}

	void Update () {
		// A started wait that has run out ends once
		if (PlayerPrefs.GetString (EndKey) != "" && TimeLeft () == TimeSpan.Zero) {
			PlayerPrefs.SetString (EndKey, "");
			if (OnFinishWait != null) OnFinishWait ();
		}
	}
}
