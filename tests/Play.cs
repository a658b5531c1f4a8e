using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would: a fresh start, then typed commands.</summary>
static class Play {
	public static string Fresh(params string[] commands) {
		// A new empty file each time, so PlayerPrefs starts with no keys.
		Engine.prefsPath = Path.GetTempFileName();
		Engine.quit = false;
		Engine.buildScene = Scenes.Build;
		Constants.businessModel = Constants.BUSINESS_MODEL.AD_REMOVAL;
		Constants.debugMode = false;
		GameSettings.mode = GameSettings.GameMode.Normal_Red;
		Time.timeScale = 1;
		Application.targetFrameRate = -1;
		AudioListener.volume = 1;
		CFX_Demo_RotateCamera.rotating = true;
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

/// <summary>The match of the GamePlay scene the host builds.</summary>
static class Match {
	public static Main main { get { return Camera.main.GetComponent<Main>(); } }
	public static Spawner spawner { get { return Camera.main.GetComponent<Spawner>(); } }

	public static T Private<T>(object o, string field) {
		return (T)o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
	}

	public static int round { get { return Private<int>(spawner, "round"); } }

	/// <summary>Plays on, a tenth of a second at a time, until done; returns what was printed.</summary>
	public static string Until(System.Func<bool> done, float seconds = 300) {
		string output = "";
		for (float t = 0; t < seconds && !done(); t += 0.1f) output += Play.Run("wait 0.1");
		Assert.True(done());
		return output;
	}

	/// <summary>The first piece of this round whose name starts so.</summary>
	public static Rigidbody Flying(string name) {
		return main.pecasRound.Find(p => p.name.StartsWith(name) && p.position.y > -4 && !(p.GetComponentInChildren<ChickenAnimation>() && p.GetComponentInChildren<ChickenAnimation>().death));
	}
}
