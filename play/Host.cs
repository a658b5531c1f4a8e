// The start: the host does Unity's part for the game's scripts and nothing more. It builds each
// scene's objects (Scenes), runs frames and reads typed commands, one a line, from a file or stdin:
//   load Scene | mode GameMode | debug | premium | wait seconds | click object (an NGUI tap)
//   tap object | tap x y (a touch where the camera sees it) | key Escape | send object method [arg]
//   show [object] | prefs
// It starts in the Intro scene and ends when the commands end or the game quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host {
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = Invariant;
		int first = 0;
		if (args.Length > 1 && args[0] == "--prefs") {
			Engine.prefsPath = args[1];
			first = 2;
		}
		TextReader input = first < args.Length ? File.OpenText(args[first]) : Console.In;
		Start();
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) Execute(line);
	}

	public static void Start() {
		Engine.buildScene = Scenes.Build;
		Engine.Load("Intro");
	}

	public static void Execute(string line) {
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		try {
			switch (w[0]) {
			case "load":
				Engine.Load(w[1]);
				break;
			case "mode":
				GameSettings.mode = (GameSettings.GameMode)Enum.Parse(typeof(GameSettings.GameMode), w[1]);
				break;
			case "debug":
				Constants.debugMode = true;
				break;
			case "premium":
				Constants.businessModel = Constants.BUSINESS_MODEL.PREMIUM;
				break;
			case "wait":
				float end = Engine.realTime + float.Parse(w[1], Invariant) - 0.001f;
				while (Engine.realTime < end && !Engine.quit) Engine.Frame();
				break;
			case "click":
				Engine.Starts();
				if (!UICamera.Click(Find(w[1]))) Console.WriteLine("(the tap is not delivered)");
				break;
			case "tap":
				Vector3 world = w.Length > 2 ? new Vector3(float.Parse(w[1], Invariant), float.Parse(w[2], Invariant), 0) : Find(w[1]).transform.position;
				Engine.Touch(Camera.main.WorldToScreenPoint(world));
				Engine.Frame();
				break;
			case "key":
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Engine.Frame();
				break;
			case "send":
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
				break;
			case "show":
				if (w.Length > 1) Show(Find(w[1]));
				else Console.WriteLine("scene=" + Engine.scene + " time=" + Format(Time.time) + " timeScale=" + Format(Time.timeScale) + " targetFrameRate=" + Application.targetFrameRate + " volume=" + Format(AudioListener.volume) + " mode=" + GameSettings.mode);
				break;
			case "prefs":
				Console.WriteLine(File.Exists(Engine.prefsPath) ? File.ReadAllText(Engine.prefsPath).Trim() : "(none)");
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine("cannot: " + e.Message);
		}
	}

	static GameObject Find(string name) {
		GameObject go = Engine.Find(name);
		if (go == null) throw new ArgumentException("no object named " + name + " in " + Engine.scene);
		return go;
	}

	static void Show(GameObject go) {
		Console.WriteLine(go.name + ": active=" + go.active + " position=" + go.transform.position + " scale=" + go.transform.localScale + " angles=" + go.transform.eulerAngles);
		foreach (Component c in go.GetComponentsInChildren<Component>(true)) {
			if (c.gameObject != go || c is Transform) continue;
			List<string> parts = new List<string>();
			// The game's own private fields too, such as Spawner's round.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
				if (f.IsPublic || f.DeclaringType.Assembly == typeof(Main).Assembly) parts.Add(f.Name + "=" + Format(f.GetValue(c)));
			}
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				if (p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0) parts.Add(p.Name + "=" + Format(p.GetValue(c)));
			}
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", parts));
		}
	}

	static string Format(object v) {
		UnityEngine.Object o = v as UnityEngine.Object;
		if (v is UnityEngine.Object) return !o ? "null" : o is Material ? "color " + ((Material)o).color : o.name;
		IList list = v as IList;
		if (list != null && list.Count > 0 && list[0] is UnityEngine.Object && list.Count <= 12) {
			List<string> names = new List<string>();
			foreach (object item in list) names.Add(Format(item));
			return "[" + string.Join(",", names) + "]";
		}
		if (list != null) return "[" + list.Count + "]";
		if (v is string) return "\"" + ((string)v).Replace("\n", "\\n") + "\"";
		return v == null ? "null" : Convert.ToString(v, Invariant);
	}
}
