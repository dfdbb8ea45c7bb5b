// The start: plays the engine's part, running a frame after each command it reads.
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Printed at start-up and again for any empty or unknown command.
	/// </summary>
	const string commands = "commands: click NAME, set NAME FIELD VALUE, enable NAME, disable NAME, wait SECONDS, show";

	/// <summary>
	/// The new object starts inactive, because the engine's GameObject starts with activeSelf
	/// false, so none of its scripts wake until LoadScene or an enable command activates it.
	/// </summary>
	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// Search follows creation order, so the first of any objects sharing a name wins. An unknown
	/// name throws, and Main prints the exception's message.
	/// </summary>
	public static GameObject Find (string name) {
		return GameObject.all.Find (o => o.name == name) ?? throw new ArgumentException ("no object named " + name);
	}

	/// <summary>
	/// Builds the scene with its objects inactive, then activates them in creation order, which is
	/// when each script's Awake and OnEnable run. The closing frame runs Start and Update.
	/// ObjectsInGame is made first, so its Awake runs before any other script's. Scripts on hidden
	/// objects, such as FreeRoulette's, wait until an enable command.
	/// </summary>
	public static void LoadScene () {
		ObjectsInGame settings = Add<ObjectsInGame> ("ObjectsInGame");
		settings.loadingPanel = new GameObject ("LoadingPanel");
		// The first test reads this back as GlobalConfiguration.freeScRewardAmount, and a
		// free-coin claim in the tests pays these 100 coins.
		settings.freeScRewardAmount = 100;
		Add<SentencesReader> ("SentencesReader");
		Add<Adman> ("Adman");
		Add<AnalyticsManager> ("AnalyticsManager");

		FreeGoldManager gold = Add<FreeGoldManager> ("FreeGold");
		// The clock shares the FreeGold object, so its saved end time is keyed
		// "ClockEnd_FreeGold", and "set FreeGold hours ..." reaches it through its public hours
		// field.
		gold.clock = gold.gameObject.AddComponent<ClockManager> ();
		gold.freeRewardLocker = new GameObject ("freeRewardLocker");
		gold.btnFreeGold = Add<Button> ("btnFreeGold");
		gold.btnVideoReward = Add<Button> ("btnVideoReward");
		gold.btnVideoRewardHour = Add<Button> ("btnVideoRewardHour");
		gold.btnFreeReward = Add<Button> ("btnFreeReward");
		gold.waitForReward = new GameObject ("waitForReward");
		gold.waitTimeLabel = Add<Text> ("goldWaitTimeLabel");
		// The video buttons wait for an ad
		gold.btnVideoReward.interactable = gold.btnVideoRewardHour.interactable = false;

		FreeRouletteTickets roulette = Add<FreeRouletteTickets> ("FreeRoulette");
		roulette.clock = roulette.gameObject.AddComponent<ClockManager> ();
		roulette.clock.hours = 24;
		// The purchases manager sits on the hidden FreeRoulette object, so it wakes only when
		// FreeRoulette is enabled. Its label is a separate object that is shown from the start.
		roulette.gameObject.AddComponent<RoulettePurchasesManager> ().ticketsLabel = Add<Text> ("purchasesTicketsLabel");
		roulette.playerTicketsLabel = Add<Text> ("playerTicketsLabel");
		roulette.ticketsLeftLabel = Add<Text> ("ticketsLeftLabel");
		roulette.waitTimeGroup = new GameObject ("waitTimeGroup");
		roulette.waitTimeLabel = Add<Text> ("rouletteWaitTimeLabel");
		roulette.btnRoulette = Add<Button> ("btnRoulette");
		// Wired as in the inspector
		roulette.btnRoulette.onClick.AddListener (roulette.GetFreeTicket);

		// Makes one arrow per SelectorType value, named like GroupArrow. Each arrow object holds
		// both a Button and a SelectionArrows. The "set" command can change the two flags that
		// start true.
		foreach (SelectionArrows.SelectorType type in Enum.GetValues<SelectionArrows.SelectorType> ()) {
			SelectionArrows arrow = Add<Button> (type + "Arrow").gameObject.AddComponent<SelectionArrows> ();
			arrow.selType = type;
			arrow.isPlayerOne = arrow.isRight = true;
		}

		// Everything but these starts shown
		string[] hidden = { "freeRewardLocker", "waitForReward", "FreeRoulette", "waitTimeGroup" };
		// ToArray copies the list because an Awake or OnEnable called by SetActive could make new
		// objects, and adding to a List during its foreach throws.
		foreach (GameObject o in GameObject.all.ToArray ())
			o.SetActive (Array.IndexOf (hidden, o.name) < 0);
		// Runs the first frame, so the scene has had Start and one Update before the first command
		// is read.
		GameObject.RunFrame ();
	}

	/// <summary>
	/// Runs one command and then one frame, so a click's effects have passed through Update before
	/// the next command. A missing argument throws IndexOutOfRangeException. Any throw skips the
	/// frame at the end.
	/// </summary>
	public static void Run (string line) {
		// Runs of spaces count as one, so no argument can itself contain a space.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "") {
		case "click":
			// As a player can, only a shown button that is interactable
			Button button = Find (words[1]).GetComponent<Button> ();
			// Only the button object's own activeSelf is checked. An object without a Button gives
			// null here, and the throw is printed by Main.
			if (button.gameObject.activeSelf && button.interactable) button.onClick.Invoke ();
			else Console.WriteLine (words[1] + " can't be clicked now");
			break;
		case "set":
			// As the inspector does, on the component that has that public field
			Component component = Find (words[1]).components.Find (c => c.GetType ().GetField (words[2]) != null) ?? throw new ArgumentException ("no field " + words[2]);
			FieldInfo field = component.GetType ().GetField (words[2]);
			field.SetValue (component, Convert.ChangeType (words[3], field.FieldType));
			break;
		case "enable":
		case "disable":
			// Setting the state an object already has does nothing, so enabling an enabled object
			// calls no second OnEnable.
			Find (words[1]).SetActive (words[0] == "enable");
			break;
		case "wait":
			// Sleeps in real time. The frame after it lets clocks, which read DateTime.UtcNow, see
			// the wait as elapsed in their Update.
			Thread.Sleep (TimeSpan.FromSeconds (double.Parse (words[1])));
			break;
		case "show":
			foreach (GameObject o in GameObject.all)
				Console.WriteLine (o.name + (o.activeSelf ? "" : " (hidden)") + (o.GetComponent<Text> () ? ": " + o.GetComponent<Text> ().text.Replace ("\n", " ") : "")
					+ (o.GetComponent<Button> () && !o.GetComponent<Button> ().interactable ? " (not interactable)" : ""));
			// With no saved file this prints a new player's empty data.
			Console.WriteLine ("saved player: " + JsonUtility.ToJson (FilesOperations.ReadSavedPlayerData ()));
			Console.WriteLine ("PlayerPrefs: " + string.Join (", ", PlayerPrefs.values));
			Console.WriteLine ("notifications: " + string.Join (", ", NotificationsManager.scheduled));
			Console.WriteLine ("analytics: " + string.Join (", ", AnalyticsManager.instance.sentEvents));
			// The fields are static, so GetValue takes null.
			Console.WriteLine ("GlobalConfiguration: " + string.Join (", ", Array.ConvertAll (typeof (GlobalConfiguration).GetFields (), f => f.Name + " " + f.GetValue (null))));
			break;
		default:
			Console.WriteLine (commands);
			break;
		}
		// Scripts shown during the command get their Start here, and every active script gets its
		// Update.
		GameObject.RunFrame ();
	}

	// Stands in for the selection screens
	static EventManager.ArrowClicked Print (string arrow) {
		// Returns a handler that prints the arrow's name and both flags.
		return (isPlayerOne, isRight) => Console.WriteLine (arrow + " arrow clicked: isPlayerOne " + isPlayerOne + ", isRight " + isRight);
	}

	static void Main () {
		EventManager.OnGroupArrowClicked += Print ("Group");
		EventManager.OnTeamArrowClicked += Print ("Team");
		EventManager.OnFormArrowClicked += Print ("Formation");
		EventManager.OnStadiumArrowClicked += Print ("Stadium");
		LoadScene ();
		Console.WriteLine (commands);
		// ReadLine gives null at end of input, which ends the program.
		for (string line; (line = Console.ReadLine ()) != null; ) {
			try {
				// Scripts are called by reflection, so their exceptions arrive wrapped in
				// TargetInvocationException, and the inner message is the one printed.
				Run (line);
			} catch (Exception e) {
				// As the engine does, the error is logged and the game goes on
				Console.WriteLine ((e.InnerException ?? e).Message);
			}
		}
	}
}
