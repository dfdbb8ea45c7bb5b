using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the game's sentences by id, from Resources/Sentences: one id and its text a line.
/// </summary>
public class SentencesReader : MonoBehaviour {

	public static SentencesReader instance;

	private Dictionary<int, string> sentences = new Dictionary<int, string> ();

	void Awake () {
		instance = this;
		foreach (string line in Resources.Load<TextAsset> ("Sentences").text.Split ('\n')) {
			string[] parts = line.Split (' ', 2);
			if (parts.Length == 2)
				sentences[int.Parse (parts[0])] = parts[1].Trim ();
		}
	}

	public string Translation (int id) {
		return sentences[id];
	}
}
