// Stand-in for NGUI's Localization: loads the chosen language's "key = value" lines from its
// TextAsset and answers Get with the value, or with the key when it is missing. The language chosen
// stays for the next scene, as NGUI's one Localization does.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour {
	public static Localization instance;
	public TextAsset[] languages;

	static string language;
	readonly Dictionary<string, string> entries = new Dictionary<string, string>();

	void Awake() {
		instance = this;
		currentLanguage = language ?? languages[0].name;
	}

	public string currentLanguage {
		get { return language; }
		set {
			foreach (TextAsset asset in languages) {
				if (asset.name != value) continue;
				language = value;
				entries.Clear();
				foreach (string line in asset.text.Split('\n')) {
					int eq = line.IndexOf('=');
					if (eq > 0) entries[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
		}
	}

	public string Get(string key) {
		string value;
		return entries.TryGetValue(key, out value) ? value : key;
	}
}
