using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives one free roulette ticket each time the daily clock finishes, and starts that clock only
/// when the player has no tickets.
/// </summary>
public class FreeRouletteTickets : MonoBehaviour {

	// clock reference
	public ClockManager clock;

	[HeaderAttribute ("UI Objects")]
	public Text playerTicketsLabel;
	public Text ticketsLeftLabel;
	public GameObject waitTimeGroup;
	public Text waitTimeLabel;
	public Button btnRoulette;

	private bool showTimeLeft = false;
	private SavedPlayerData spd;

	private void OnEnable() {
		// Subscribes this object to clock events
		clock.OnRestart -= OnClockStarts;
		clock.OnRestart += OnClockStarts;

		clock.OnFinishWait -= OnClockFinished;
		clock.OnFinishWait += OnClockFinished;

		UpdateState ();
	}

	private void OnDisable() {
		// UnSubscribes this object to clock events
		clock.OnRestart -= OnClockStarts;
		clock.OnFinishWait -= OnClockFinished;
	}

	public void GetFreeTicket() {
		ReloadTicketsData ();
	}

	void LateUpdate() {
		if (showTimeLeft) {
			waitTimeLabel.text = clock.GetCurrentTime (); // returns the current remain time
		}
	}

	public void ReloadTicketsData() {
		spd = FilesOperations.ReadSavedPlayerData ();
		this.playerTicketsLabel.text = spd.playerTickets.ToString ();
		this.ticketsLeftLabel.text = "Tickets: " + this.playerTicketsLabel.text;
	}

	public void UpdateState() {
		spd = FilesOperations.ReadSavedPlayerData ();
		this.playerTicketsLabel.text = spd.playerTickets.ToString ();
		this.ticketsLeftLabel.text = "Tickets: " + this.playerTicketsLabel.text;

		// The clock is restarted only when tickets reach zero and no clock is already running, so
		// a running wait is never reset.
		if (spd.playerTickets == 0 && !FilesOperations.ReadDailyRewardClockRunning ()) {
			NotificationsManager.CancelNotification ("FreeDayReward");
			clock.RestartTime ();
		} 

		// Read after any restart above, which is expected to raise OnRestart and set the flag to
		// true.
		waitTimeGroup.SetActive (FilesOperations.ReadDailyRewardClockRunning ());
		showTimeLeft = FilesOperations.ReadDailyRewardClockRunning ();
	}

	// This method is subscribe to event OnRestart of Clock Manager Script
	void OnClockStarts () {
		FilesOperations.SaveDailyRewardClockRunning (true);
		// Five seconds after the clock ends, so a 24-hour clock gives 86405.
		NotificationsManager.CreateNotification ("FreeDayReward", SentencesReader.instance.Translation (175), SentencesReader.instance.Translation (176), (int) clock.totalTime.TotalSeconds + 5);
	}

	// This method is subscribe to event OnFinishWait of Clock Manager Script
	void OnClockFinished () {
		FilesOperations.SaveDailyRewardClockRunning (false);
		NotificationsManager.CancelNotification ("FreeDayReward");
		FreeTicket ();
	}

	void FreeTicket () {
		spd = FilesOperations.ReadSavedPlayerData ();
		// Read, increment and save, so tickets gained elsewhere while waiting are kept.
		spd.playerTickets++;
		FilesOperations.SavePlayerData (spd);

		// With one ticket now held, UpdateState does not restart the clock.
		UpdateState ();

		if (GetComponent<RoulettePurchasesManager> () != null) {
			GetComponent<RoulettePurchasesManager> ().ReloadData ();
		}
	}
		
}
