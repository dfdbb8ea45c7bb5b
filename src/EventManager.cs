/// <summary>
/// Credits the player's coins, and raises the arrow events that the selection screens follow.
/// </summary>
public static class EventManager {

	/// <summary>
	/// The two flags reach every subscriber unchanged.
	/// </summary>
	public delegate void ArrowClicked (bool isPlayerOne, bool isRight);
	public static event ArrowClicked OnGroupArrowClicked;
	public static event ArrowClicked OnTeamArrowClicked;
	public static event ArrowClicked OnFormArrowClicked;
	public static event ArrowClicked OnStadiumArrowClicked;

	/// <summary>
	/// Reads the whole player file, adds the amount and writes the whole file back, so the other
	/// fields keep their saved values. A negative amount takes coins away.
	/// </summary>
	public static void CallAddSoftCoins (int amount) {
		SavedPlayerData spd = FilesOperations.ReadSavedPlayerData ();
		spd.softCoins += amount;
		FilesOperations.SavePlayerData (spd);
	}

	public static void CallAddHardCoins (int amount) {
		SavedPlayerData spd = FilesOperations.ReadSavedPlayerData ();
		spd.hardCoins += amount;
		FilesOperations.SavePlayerData (spd);
	}

	/// <summary>
	/// With no subscriber nothing happens. The null check keeps the raise from throwing.
	/// </summary>
	public static void CallGroupArrowClicked (bool isPlayerOne, bool isRight) {
		if (OnGroupArrowClicked != null) OnGroupArrowClicked (isPlayerOne, isRight);
	}

	public static void CallTeamArrowClicked (bool isPlayerOne, bool isRight) {
		if (OnTeamArrowClicked != null) OnTeamArrowClicked (isPlayerOne, isRight);
	}

	public static void CallFormArrowClicked (bool isPlayerOne, bool isRight) {
		if (OnFormArrowClicked != null) OnFormArrowClicked (isPlayerOne, isRight);
	}

	public static void CallStadiumArrowClicked (bool isPlayerOne, bool isRight) {
		if (OnStadiumArrowClicked != null) OnStadiumArrowClicked (isPlayerOne, isRight);
	}
}
