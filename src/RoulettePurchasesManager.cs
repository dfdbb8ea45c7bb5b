using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's roulette tickets.
/// </summary>
public class RoulettePurchasesManager : MonoBehaviour {

	public Text ticketsLabel;

	public void ReloadData () {
		ticketsLabel.text = FilesOperations.ReadSavedPlayerData ().playerTickets.ToString ();
	}
}
