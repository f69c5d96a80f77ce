using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as Program.Main does, on a fresh data folder, with its output captured,
/// and plays it through the player's commands.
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

	/// <summary>Starts, waits for the main menu, and checks that no script threw.</summary>
	public static void ToMenu (string dataFolder = null) {
		Start(dataFolder);
		Run("wait 4");
		Assert.Empty(Player.errors);
	}

	/// <summary>From the main menu to a dealt board, through the tutorial on a first run.</summary>
	public static NextaGrid ToGame () {
		bool firstRun = !File.Exists(Path.Combine(data, "FirstPlayDone"));
		Run("click PlayButton");
		if (firstRun) {
			Run("drag 600 640 100 640", "drag 600 640 100 640", "drag 600 640 100 640", "click TutoPlayButton");
		}
		Run("wait 1");
		return Find<NextaGrid>("Grid");
	}

	public static void Run (params string[] commands) {
		foreach (string command in commands) {
			Player.Command(command);
		}
	}

	public static string Show (string under = null) {
		return Player.Show(under);
	}

	public static T Find<T> (string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static bool Active (string name) {
		return GameObject.Find(name) != null;
	}

	public static string Saved (string file) {
		string path = Path.Combine(data, file);
		return File.Exists(path) ? File.ReadAllText(path) : "";
	}

	public static Nextagon Tile (int row, int column) {
		return Find<NextaGrid>("Grid").AllNextagons[row, column];
	}

	/// <summary>Sets the numbers of the board, one string a row, '-' where no tile is.</summary>
	public static void Board (params string[] rows) {
		for (int i = 0; i < rows.Length; i++) {
			for (int j = 0; j < rows[i].Length; j++) {
				if (rows[i][j] != '-') {
					Tile(i, j).Number = rows[i][j] - '0';
				}
			}
		}
	}

	public static void Tap (int row, int column) {
		Run("click " + Tile(row, column).name);
	}

	/// <summary>Taps the 1, 2 and 3 that the tests' boards place at (3,0), (3,1) and (2,1).</summary>
	public static void ChainOfThree () {
		Tap(3, 0);
		Tap(3, 1);
		Tap(2, 1);
	}
}
