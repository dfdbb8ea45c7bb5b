/*
 * Copies inspector-set tuning values into the static GlobalConfiguration at start, and each frame
 * checks inspector toggles that run one-shot test actions on saved data. Awake publishes the
 * component through a static field, and Start fills the configuration. Update handles at most one
 * toggle per frame because of its else-if chain, so two toggles set together run on successive
 * frames, in chain order.
 */
using UnityEngine;

public class ObjectsInGame : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if a second instance wakes, it overwrites the first.
	/// </summary>
	public static ObjectsInGame instance;

	[HeaderAttribute ("Roulette Settings")]
	[Range(15.0f, 100.0f)] public float torqueForce = 15.0f;

	[HeaderAttribute ("Referee")]
	public int faultsLimit = 2;

	[HeaderAttribute ("Game And Shoot time")]
	[Range(10.0f, 300.0f)]
	public float gameTimer = 60.0f;
	[Range(2.0f, 10.0f)]
	public float baseShootTime = 5.0f;

	[HeaderAttribute ("Initial unlocked objects")]
	public int initialFormationsUnlocked = 1;
	public int initialStadiumsUnlocked = 1;
	public int initialTournamentsUnlocked = 1;

	[HeaderAttribute ("In App Purchases And Rewards")]
	public string teamGroupOfferProductId = "";

	public int noAdsReward = 0;
	public int videoScRewardAmount = 0;
	public int videoHcRewardAmount = 0;
	public int freeScRewardAmount = 0;
	public int surpriseHardCoinsReward = 0;

	[HeaderAttribute ("Base Prices")]
	public int multiMatchPrice = 0;

	public int formationVideoPrice = 1500;
	public int formationHcPrice = 5;

	[HeaderAttribute("Rewards")]
	public int multiMatchReward = 0;
	public int quickMatchReward = 0;
	public int tournamentReward = 0;
	public int penaltiesReward = 0;

	[HeaderAttribute ("Test")]
	public bool resetGameValues = false;
	public bool resetSeasonValues = false;

	/// <summary>
	/// Shared by both coin toggles below and cleared after either one is applied.
	/// </summary>
	[HeaderAttribute ("Player Money")]
	public int amount = 0;
	public bool setPlayerSoftCoins = false;
	public bool setPlayerHardCoins = false;

	[HeaderAttribute ("Test Tickets")]
	public int rouletteTicketsAmount = 0;
	public bool setRouletteTickets = false;

	[HeaderAttribute ("Set Tournaments")]
	public int tournamentIndex = 0;
	public bool addTournament = false;

	private int currentMoney = 0;
	public GameObject loadingPanel; 



	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {

		loadingPanel.SetActive (true);

		// Roulette
		GlobalConfiguration.rouletteTorqueForce = this.torqueForce;
		// Referee
		GlobalConfiguration.foulsLimit = this.faultsLimit;
		// Timers
		GlobalConfiguration.gameTimer = this.gameTimer;
		GlobalConfiguration.baseShootTime = this.baseShootTime;
		// Initial unlocked objects
		FilesOperations.UnlockFormation (0);
		// IAP And Rewards
		GlobalConfiguration.teamGroupOfferProductId = this.teamGroupOfferProductId;
		GlobalConfiguration.noAdsReward = this.noAdsReward;
		GlobalConfiguration.videoScRewardAmount = this.videoScRewardAmount;
		GlobalConfiguration.videoHcRewardAmount = this.videoHcRewardAmount;
		GlobalConfiguration.freeScRewardAmount = this.freeScRewardAmount;
		GlobalConfiguration.surpriseHardCoinsReward = this.surpriseHardCoinsReward;
		// Base Price
		GlobalConfiguration.multiMatchPrice = this.multiMatchPrice;
		// Formations Prices
		GlobalConfiguration.formationVideoPrice = this.formationVideoPrice;
		GlobalConfiguration.formationHcPrice = this.formationHcPrice;
		// Rewards
		GlobalConfiguration.multiMatchReward = this.multiMatchReward;
		GlobalConfiguration.quickMatchReward = this.quickMatchReward;
		GlobalConfiguration.tournamentReward = this.tournamentReward;
		GlobalConfiguration.penaltiesReward = this.penaltiesReward;

		// Set only after every value above has been copied.
		GlobalConfiguration.isEnded = true;

		loadingPanel.SetActive (false);
	}

	void Update () {

		// Each branch clears its own flag so its action runs once; the order of priority is
		// tournament, full reset, season reset, soft coins, hard coins, tickets.
		if (addTournament) {
			// The key is built from the index, so index 3 writes "TournamentUnlocked_3".
			PlayerPrefs.SetInt ("TournamentUnlocked_" + tournamentIndex.ToString (), 1);
			this.addTournament = false;
		} else if (resetGameValues) {
			// Removes every PlayerPrefs key, including tournament unlocks and the season keys used
			// by the next branch, then overwrites the saved player data with a newly built object.
			PlayerPrefs.DeleteAll ();
			FilesOperations.SavePlayerData (new SavedPlayerData { playerName = "" });
			this.resetGameValues = false;
		} else if (resetSeasonValues) {
			// Touches only the season keys and leaves coins, tickets and unlocks as they are.
			PlayerPrefs.SetInt ("SeasonCurrentRound", 0);
			PlayerPrefs.SetInt ("IsEnded", 1);
			PlayerPrefs.SetInt ("IsTeamSelected", 0);
			this.resetSeasonValues = false;
		} else if (setPlayerSoftCoins) {
			// Zeroing the amount means that setting the toggle again adds nothing until a new
			// amount is entered.
			EventManager.CallAddSoftCoins (amount);
			amount = 0;
			this.setPlayerSoftCoins = false;
		} else if (setPlayerHardCoins) {
			EventManager.CallAddHardCoins (amount);
			amount = 0;
			this.setPlayerHardCoins = false;
		} else if (setRouletteTickets) {
			// This reads, changes and writes back the saved data, so its other fields are kept;
			// the ticket count is replaced, not added to, and an amount of 5 leaves exactly 5.
			SavedPlayerData spd = FilesOperations.ReadSavedPlayerData ();
			spd.playerTickets = rouletteTicketsAmount;
			FilesOperations.SavePlayerData (spd);
			this.rouletteTicketsAmount = 0;
			this.setRouletteTickets = false;
		}
	}
}
