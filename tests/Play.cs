using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host example's commands in this process, as a player would type them.</summary>
public static class Play {
	public static string Boot(params string[] commands) {
		Bat.batTargetX = 0;
		string output = Do(Host.Boot);
		return output + Run(commands);
	}

	public static string Run(params string[] commands) {
		return Do(() => { foreach (string c in commands) Host.Command(c); });
	}

	static string Do(Action action) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static T Find<T>(string name) where T : Component {
		return Engine.objects.First(o => o.name == name).GetComponent<T>();
	}

	public static Game TheGame { get { return Find<Game>("Game"); } }

	public static string[] Played(string name) {
		return Find<AudioSource>(name).played.Select(c => c.name).ToArray();
	}

	/// <summary>From the menu into the game, a second after the serve.</summary>
	public static void Serve() { Boot("click StartButton", "wait 1.1"); }

	/// <summary>One goal, then the water: the score screen of a first round scoring 1.</summary>
	public static string ScoreScreen(params string[] commands) {
		Serve();
		return Run("hit Bat", "enter Goal", "wait 0.1", "enter Water", "wait 0.02") + Run(commands);
	}
}
