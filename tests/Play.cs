using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would: a fresh start, then typed commands.</summary>
static class Play {
	public static string Fresh(params string[] commands) {
		Engine.prefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		Engine.quit = false;
		Engine.buildScene = Scenes.Build;
		Constants.businessModel = Constants.BUSINESS_MODEL.AD_REMOVAL;
		Constants.debugMode = false;
		GameSettings.mode = GameSettings.GameMode.Normal_Red;
		Time.timeScale = 1;
		Application.targetFrameRate = -1;
		AudioListener.volume = 1;
		return Run(commands);
	}

	/// <summary>Runs the commands and returns what the game printed.</summary>
	public static string Run(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string command in commands) Host.Execute(command);
		} finally {
			Console.SetOut(console);
		}
		Assert.DoesNotContain("ERROR", output.ToString());
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component {
		return Engine.Find(name).GetComponent<T>();
	}
}
