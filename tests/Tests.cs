/*
 * Checks the example scene through Program.Run, the same commands the console reads, so most steps
 * end with one engine frame. The constructor rebuilds the scene before each test after clearing
 * the static state scenes share: PlayerPrefs, scheduled notifications,
 * GlobalConfiguration.isEnded, the object list and the player file's folder. Assertions read
 * results back through scene objects, FilesOperations, PlayerPrefs, the notification map and the
 * analytics list. Short real waits let clocks that read the system time run out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test loads the example's scene afresh, from clean PlayerPrefs, player file and settings.
public class Tests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. Tests in one class
	/// run one at a time, so the shared statics are not raced. The new temporary folder means no
	/// player file exists. The new AnalyticsManager's Awake replaces instance, so sentEvents starts
	/// empty.
	/// </summary>
	public Tests () {
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		PlayerPrefs.DeleteAll ();
		NotificationsManager.scheduled.Clear ();
		GlobalConfiguration.isEnded = false;
		GameObject.all.Clear ();
		Program.LoadScene ();
	}

	/// <summary>
	/// Unlike Main, this catches nothing, so a failing command fails the test.
	/// </summary>
	static void Run (params string[] lines) { Array.ForEach (lines, Program.Run); }
	static bool Active (string name) { return Program.Find (name).activeSelf; }
	static bool Interactable (string name) { return Program.Find (name).GetComponent<Button> ().interactable; }
	static string Labels (params string[] names) { return string.Join (" ", Array.ConvertAll (names, name => Program.Find (name).GetComponent<Text> ().text)); }
	static SavedPlayerData Player () { return FilesOperations.ReadSavedPlayerData (); }
	/// <summary>
	/// PlayerPrefs is sorted by key, and each entry prints as "[key, value]", so the expected
	/// strings below are stable.
	/// </summary>
	static string Prefs () { return string.Join (" ", PlayerPrefs.values); }

	// Start-up settings and test switches

	[Fact]
	public void StartUpCopiesTheInspectorValues () {
		Assert.True (GlobalConfiguration.isEnded && GlobalConfiguration.freeScRewardAmount == 100 && !Active ("LoadingPanel"));
		// Loading unlocks formation 0, and no clock has saved an end yet because FreeRoulette is
		// hidden.
		Assert.Equal ("[FormationUnlocked_0, 1]", Prefs ());
	}

	[Fact]
	public void TestSwitchesActOneAFrameInOrder () {
		ObjectsInGame settings = Program.Find ("ObjectsInGame").GetComponent<ObjectsInGame> ();
		settings.tournamentIndex = 3;
		settings.addTournament = settings.resetSeasonValues = true;
		GameObject.RunFrame ();
		Assert.Equal ("[FormationUnlocked_0, 1] [TournamentUnlocked_3, 1]", Prefs ());
		GameObject.RunFrame ();
		Assert.Equal ("[FormationUnlocked_0, 1] [IsEnded, 1] [IsTeamSelected, 0] [SeasonCurrentRound, 0] [TournamentUnlocked_3, 1]", Prefs ());
		Assert.False (settings.addTournament || settings.resetSeasonValues);
	}

	[Fact]
	public void TestSwitchesCreditReplaceAndReset () {
		// Trace: amount 30 sets soft and hard coins to 30, then amount 7 sets hard coins again to
		// 7. Tickets go to 4 and then 2. The values are replaced, not added.
		foreach (string line in "amount 30,setPlayerSoftCoins true,setPlayerHardCoins true,amount 7,setPlayerHardCoins true,rouletteTicketsAmount 4,setRouletteTickets true,rouletteTicketsAmount 2,setRouletteTickets true".Split (','))
			Run ("set ObjectsInGame " + line);
		Assert.Equal (new[] { 30, 7, 2 }, new[] { Player ().softCoins, Player ().hardCoins, Player ().playerTickets });
		// The reset empties every PlayerPrefs key, even FormationUnlocked_0, and saves an empty
		// name with zero coins.
		Run ("set ObjectsInGame resetGameValues true");
		Assert.Equal ("", Prefs ());
		Assert.True (Player ().playerName == "" && Player ().softCoins == 0);
	}

	[Fact]
	public void ArrowsRaiseTheirEventOncePerClick () {
		List<string> raised = new List<string> ();
		// Concatenating bools gives "True" or "False", so each entry reads like "Team TrueFalse".
		EventManager.ArrowClicked Record (string arrow) { return (isPlayerOne, isRight) => raised.Add (arrow + isPlayerOne + isRight); }
		EventManager.OnGroupArrowClicked += Record ("Group ");
		EventManager.OnTeamArrowClicked += Record ("Team ");
		EventManager.OnFormArrowClicked += Record ("Formation ");
		EventManager.OnStadiumArrowClicked += Record ("Stadium ");
		// Team's isRight and Stadium's isPlayerOne are turned off first. After GroupArrow is
		// disabled and enabled, one click still raises one event, so re-enabling adds no second
		// listener.
		Run ("set TeamArrow isRight false", "set StadiumArrow isPlayerOne false", "click GroupArrow", "click TeamArrow", "click FormationArrow", "click StadiumArrow", "disable GroupArrow", "enable GroupArrow", "click GroupArrow");
		Assert.Equal (new[] { "Group TrueTrue", "Team TrueFalse", "Formation TrueTrue", "Stadium FalseTrue", "Group TrueTrue" }, raised);
	}

	// Hourly free coins

	[Fact]
	public void OpeningTheFreeGoldPanelFollowsTheFlagAndTheAd () {
		// With no running flag and no ad ready, the locker opens on the claim button, and the
		// video button stays off.
		Run ("click btnFreeGold");
		Assert.True (Active ("freeRewardLocker") && Active ("btnFreeReward") && !Active ("waitForReward") && !Interactable ("btnVideoReward"));
		FilesOperations.SaveHourRewardClockRunning (true);
		// With the flag running and an ad ready, only the first video button turns on, and the
		// wait shows instead of the claim.
		Run ("set Adman rewardedAdReady true", "click btnFreeGold");
		Assert.True (Interactable ("btnVideoReward") && !Interactable ("btnVideoRewardHour") && Active ("waitForReward") && !Active ("btnFreeReward"));
	}

	[Fact]
	public void ClaimPaysOnceEvenAfterDisableAndEnableThenCountsDown () {
		// Two claim clicks after a disable and enable pay 100 once and start the default one-hour
		// clock.
		Run ("disable FreeGold", "enable FreeGold", "click btnFreeGold", "click btnFreeReward", "click btnFreeReward");
		Assert.Equal (100, Player ().softCoins);
		Assert.True (FilesOperations.ReadHourRewardClockRunning () && Active ("waitForReward") && !Active ("btnFreeReward"));
		Assert.Equal ("Free coins / Your free coins are ready! / in 3600 s", NotificationsManager.scheduled["FreeHourReward"]);
		Assert.Equal (new[] { "Rewards/FreeGold/Hour/-1" }, AnalyticsManager.instance.sentEvents);
		// A few milliseconds pass before the frame, so only the first seconds digit is fixed.
		Assert.StartsWith ("Next free coins in\n00:59:5", Labels ("goldWaitTimeLabel"));
	}

	[Fact]
	public void HourlyWaitEndsAndTheClaimShowsAgain () {
		// A one-second clock and a 1.1-second wait let the following frame's Update find no time
		// left. It clears the flag, shows the claim again and cancels the notification.
		Run ("set FreeGold hours 0", "set FreeGold seconds 1", "click btnFreeGold", "click btnFreeReward", "wait 1.1");
		Assert.True (!FilesOperations.ReadHourRewardClockRunning () && Active ("btnFreeReward"));
		Assert.Empty (NotificationsManager.scheduled);
	}

	[Fact]
	public void VideoButtonsSendTheirEventAndCloseTheLocker () {
		// btnVideoReward sends HourUnlocked and btnVideoRewardHour sends HourLocked, and each
		// closes the locker.
		Run ("set Adman rewardedAdReady true", "click btnFreeGold", "click btnVideoReward");
		Assert.False (Active ("freeRewardLocker"));
		Run ("click btnFreeGold", "click btnVideoRewardHour");
		Assert.False (Active ("freeRewardLocker"));
		Assert.Equal (new[] { "Rewards/VideoReward/HourUnlocked/-1", "Rewards/VideoReward/HourLocked/-1" }, AnalyticsManager.instance.sentEvents);
	}

	// Daily free roulette ticket

	[Fact]
	public void NoTicketsStartsTheDailyClockOnceAndCountsDown () {
		int restarts = 0;
		// Counts OnRestart calls: with no tickets, enable, disable and enable start the daily
		// clock only once.
		Program.Find ("FreeRoulette").GetComponent<ClockManager> ().OnRestart += () => restarts++;
		Run ("enable FreeRoulette", "disable FreeRoulette", "enable FreeRoulette");
		Assert.True (restarts == 1 && FilesOperations.ReadDailyRewardClockRunning () && Active ("waitTimeGroup"));
		Assert.Equal ("Free ticket / Your free roulette ticket is ready! / in 86405 s", NotificationsManager.scheduled["FreeDayReward"]);
		Assert.StartsWith ("0 Tickets: 0 23:59:5", Labels ("playerTicketsLabel", "ticketsLeftLabel", "rouletteWaitTimeLabel"));
	}

	[Fact]
	public void TicketsHeldStartNoClockAndGetFreeTicketShowsThem () {
		// With 3 tickets held, enabling starts no wait and schedules no notification.
		Run ("set ObjectsInGame rouletteTicketsAmount 3", "set ObjectsInGame setRouletteTickets true", "enable FreeRoulette");
		Assert.False (Active ("waitTimeGroup"));
		Assert.Empty (NotificationsManager.scheduled);
		Assert.Equal ("3 Tickets: 3", Labels ("playerTicketsLabel", "ticketsLeftLabel"));
		// The file now holds 4 tickets. The click reloads both labels from it and adds no ticket.
		Run ("set ObjectsInGame rouletteTicketsAmount 4", "set ObjectsInGame setRouletteTickets true", "click btnRoulette");
		Assert.Equal ("4 Tickets: 4", Labels ("playerTicketsLabel", "ticketsLeftLabel"));
	}

	[Fact]
	public void DailyWaitEndsWithOneMoreTicket () {
		// The 1-second clock starts with 0 tickets, and the file is set to 2 during the wait. The
		// end adds one to the saved count, giving 3, and refreshes the purchases label too.
		Run ("set FreeRoulette hours 0", "set FreeRoulette seconds 1", "enable FreeRoulette", "set ObjectsInGame rouletteTicketsAmount 2", "set ObjectsInGame setRouletteTickets true", "wait 1.1");
		Assert.False (FilesOperations.ReadDailyRewardClockRunning () || Active ("waitTimeGroup"));
		Assert.Empty (NotificationsManager.scheduled);
		Assert.Equal ("3 Tickets: 3 3", Labels ("playerTicketsLabel", "ticketsLeftLabel", "purchasesTicketsLabel"));
	}
}
