/// <summary>
/// The player's saved file.
/// </summary>
public class SavedPlayerData {

	public string playerName;
	public int playerTickets;
	public int softCoins;
	public int hardCoins;
}
