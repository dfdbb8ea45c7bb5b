using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Drives the free coin panel: an hourly free claim with a countdown, and two video-ad buttons.
/// </summary>
public class FreeGoldManager : MonoBehaviour {

	// clock reference
	public ClockManager clock;
	public GameObject freeRewardLocker;

	[HeaderAttribute ("Buttons")]
	public Button btnFreeGold;
	public Button btnVideoReward;
	public Button btnVideoRewardHour;
	public Button btnFreeReward;
	public GameObject waitForReward;
	public Text waitTimeLabel;

	private UnityAction videoRewardAction;
	private UnityAction videoRewardHourAction;

	private void OnEnable () {
		videoRewardAction = () => ShowRewardedAd (1);
		videoRewardHourAction = () => ShowRewardedAd (2);

		// OnEnable and OnDisable must add and remove the same delegate instances, so the lambdas
		// are kept in fields.
		btnFreeGold.onClick.AddListener (UpdateState);
		btnFreeReward.onClick.AddListener (OnFreeRewardClaimed);
		btnVideoReward.onClick.AddListener (videoRewardAction);
		btnVideoRewardHour.onClick.AddListener (videoRewardHourAction);

		// Subscribes to clock events
		clock.OnRestart -= OnClockStarts;
		clock.OnRestart += OnClockStarts;

		clock.OnFinishWait -= OnClockFinished;
		clock.OnFinishWait += OnClockFinished;
	}

	void UpdateState () {

		freeRewardLocker.SetActive (true);

		if (Adman.instance.CheckRewardedAdIsReady ()) {

			btnVideoReward.interactable = true;

			// The hour video button is only enabled when no hourly countdown is running;
			// FreeReward below sets it again either way.
			btnVideoRewardHour.interactable = !FilesOperations.ReadHourRewardClockRunning ();
		} 


		// The running flag is read from saved data, so the locked state holds across restarts.
		if (clock) {
			if (FilesOperations.ReadHourRewardClockRunning ()) {
				FreeReward (true);
			} else {
				FreeReward (false);
			}
		}
	}

	void LateUpdate () {
		if (FilesOperations.ReadHourRewardClockRunning ()) {
			waitTimeLabel.text = SentencesReader.instance.Translation (93) + "\n" + clock.GetCurrentTime ();
		}
	}

	void OnDisable () {
		btnFreeGold.onClick.RemoveListener (UpdateState);
		btnFreeReward.onClick.RemoveListener (OnFreeRewardClaimed);
		btnVideoReward.onClick.RemoveListener (videoRewardAction);
		btnVideoRewardHour.onClick.RemoveListener (videoRewardHourAction);

		clock.OnFinishWait -= OnClockFinished;
		clock.OnRestart -= OnClockStarts;

	}

	/// <summary>
	/// Only sends analytics and closes the locker; no coins are granted here.
	/// </summary>
	void ShowRewardedAd (int videoType) { // 1 = huge reward or 2 = recharge clock reward
		if (videoType == 1)
			AnalyticsManager.instance.SendEvent ("Rewards", "VideoReward", "HourUnlocked", -1);
		else
			AnalyticsManager.instance.SendEvent ("Rewards", "VideoReward", "HourLocked", -1);

		freeRewardLocker.SetActive (false);
	}

	// Gold has already clicked and the button is link with this method
	void OnFreeRewardClaimed () {

		EventManager.CallAddSoftCoins (GlobalConfiguration.freeScRewardAmount);

		// Restart timer
		clock.RestartTime ();

		AnalyticsManager.instance.SendEvent ("Rewards", "FreeGold", "Hour", -1);

	}

	// This method is subscribe to event OnRestart of Clock Manager Script
	void OnClockStarts () {
		FilesOperations.SaveHourRewardClockRunning (true);
		// Shows the wait at once, so the reward can't be claimed again while the clock runs.
		FreeReward (true);
		// Comes when the clock ends.
		NotificationsManager.CreateNotification ("FreeHourReward", SentencesReader.instance.Translation (94), SentencesReader.instance.Translation (95), (int) clock.totalTime.TotalSeconds);
	}

	// This method is subscribe to event OnFinishWait of Clock Manager Script
	void OnClockFinished () {
		FilesOperations.SaveHourRewardClockRunning (false);
		NotificationsManager.CancelNotification ("FreeHourReward");
		// Refreshes the buttons so the free claim shows again as soon as the wait ends.
		UpdateState ();
	}

	void FreeReward (bool isLocked) {
		if (isLocked) {
			btnFreeReward.gameObject.SetActive (false);
			btnVideoRewardHour.interactable = false;
			waitForReward.SetActive (true);
		} else {
			btnFreeReward.gameObject.SetActive (true);
			btnVideoRewardHour.interactable = true;
			waitForReward.SetActive (false);
		}
	}

}
