// Stand-in for the Unity engine: the members this project calls, and the script lifecycle. A scene
// is built inactive and comes to life as its objects are activated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// A plain null check here, whereas in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool (Object o) { return o != null; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		internal void Call (string method) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (this, null);
		}
	}

	public class GameObject : Object {
		// Every object of the scene, in the order they were made
		public static List<GameObject> all = new List<GameObject> ();
		public string name;
		public bool activeSelf;
		public List<Component> components = new List<Component> ();

		/// <summary>
		/// A new object starts inactive in this stub, unlike Unity, where it starts active.
		/// </summary>
		public GameObject (string name) { this.name = name; all.Add (this); }

		/// <summary>
		/// No Awake or OnEnable is called here even on an active object, unlike Unity, which calls
		/// them at once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found) return found;
			return default (T);
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			foreach (Component c in components.ToArray ()) {
				if (!(c is MonoBehaviour b)) continue;
				if (value && !b.awoken) { b.awoken = true; b.Call ("Awake"); }
				b.Call (value ? "OnEnable" : "OnDisable");
			}
		}

		// One frame: Start (once), then Update, then LateUpdate on the scripts of active objects;
		// a script shown after the Start pass waits for the next frame's
		public static void RunFrame () {
			foreach (string step in new[] { "Start", "Update", "LateUpdate" })
				foreach (GameObject o in all.ToArray ())
					foreach (Component c in o.components.ToArray ())
						if (o.activeSelf && c is MonoBehaviour b && b.started == (step != "Start")) {
							b.started = true;
							b.Call (step);
						}
		}
	}

	public static class PlayerPrefs {
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static void SetInt (string key, int value) { values[key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) ? (int) v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out object v) ? (string) v : ""; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application {
		public static string persistentDataPath = Directory.CreateTempSubdirectory ("persistentData").FullName;
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) { return JsonSerializer.Serialize (obj, obj.GetType (), options); }
		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
	}

	public class TextAsset : Object {
		public string text;
	}

	// Loads Resources/NAME.txt beside the program
	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			// A missing file throws here, whereas Unity returns null, and any type but TextAsset
			// gives null.
			return new TextAsset { text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt")) } as T;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void RemoveListener (UnityAction call) { calls.Remove (call); }
		public void Invoke () { foreach (UnityAction call in calls.ToArray ()) call (); }
	}
}

namespace UnityEngine.UI {

	public class Button : MonoBehaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
		public bool interactable = true;
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}
}
