using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as Program.Main does, on a fresh data folder, with its output captured.
/// </summary>
static class Game {
	public static StringWriter output;
	public static string data;

	public static void Start (string dataFolder = null) {
		Player.Reset();
		data = dataFolder ?? Directory.CreateTempSubdirectory("game").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start();
	}

	public static void Run (params string[] commands) {
		foreach (string command in commands)
			Player.Command(command);
	}

	public static string Show (string under = null) {
		return Player.Show(under);
	}

	public static T Find<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}
