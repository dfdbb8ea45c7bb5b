using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the player's file under persistentDataPath, and the clock flags and unlocks in PlayerPrefs.
/// </summary>
public static class FilesOperations {

	static string PlayerDataPath {
		get { return Path.Combine (Application.persistentDataPath, "playerData.json"); }
	}

	// A new player's empty data when nothing is saved yet
	public static SavedPlayerData ReadSavedPlayerData () {
		if (!File.Exists (PlayerDataPath))
			return new SavedPlayerData ();
		return JsonUtility.FromJson<SavedPlayerData> (File.ReadAllText (PlayerDataPath));
	}

	public static void SavePlayerData (SavedPlayerData spd) {
		File.WriteAllText (PlayerDataPath, JsonUtility.ToJson (spd));
	}

	public static bool ReadHourRewardClockRunning () {
		return PlayerPrefs.GetInt ("HourRewardClockRunning") == 1;
	}

	public static void SaveHourRewardClockRunning (bool running) {
		PlayerPrefs.SetInt ("HourRewardClockRunning", running ? 1 : 0);
	}

	public static bool ReadDailyRewardClockRunning () {
		return PlayerPrefs.GetInt ("DailyRewardClockRunning") == 1;
	}

	public static void SaveDailyRewardClockRunning (bool running) {
		PlayerPrefs.SetInt ("DailyRewardClockRunning", running ? 1 : 0);
	}

	public static void UnlockFormation (int index) {
		PlayerPrefs.SetInt ("FormationUnlocked_" + index.ToString (), 1);
	}
}
