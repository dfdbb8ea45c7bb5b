// Stand-in for NotificationsManager, the device's local notifications: keeps them by id.
using System.Collections.Generic;

public static class NotificationsManager {

	public static SortedDictionary<string, string> scheduled = new SortedDictionary<string, string> ();

	public static void CreateNotification (string id, string title, string text, int delaySeconds) {
		scheduled[id] = title + " / " + text + " / in " + delaySeconds + " s";
	}

	public static void CancelNotification (string id) {
		scheduled.Remove (id);
	}
}
