// Stand-ins for the Unity engine's static services the game's scripts call: time, input, screen,
// log, layers, the application and PlayerPrefs (kept in a file, Engine.prefsPath, so the values
// survive a restart of the host).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Time {
		public static float timeScale = 1;
		internal const float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input {
		internal static KeyCode key;
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 960 by 640 here, while Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message == null ? "Null" : message.ToString()); }
		internal static void LogError(object message) { Log("ERROR: " + message); }
	}

	public struct LayerMask {
		/// <summary>
		/// Only "PowerUpLayer" is known, as layer 12, and any other name gives -1; Unity reads the
		/// project's own layer list.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "PowerUpLayer" ? 12 : -1; }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values() {
			if (loadedFrom != Engine.prefsPath) {
				values = new Dictionary<string, int>();
				loadedFrom = Engine.prefsPath;
				if (File.Exists(loadedFrom)) {
					foreach (string line in File.ReadAllLines(loadedFrom)) {
						string[] pair = line.Split('=');
						if (pair.Length == 2) values[pair[0].Trim()] = int.Parse(pair[1]);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			Save();
		}

		static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(loadedFrom, lines);
		}
	}
}
