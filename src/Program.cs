using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads Splash and reads the player's commands.
/// </summary>
public class Program {

	public static void Start () {
		Player.Register("Splash", Scenes.Splash);
		Player.Register("MainMenu", Scenes.MainMenu);
		Player.Register("Credits", Scenes.Credits);
		Application.LoadLevelAsync("Splash");
	}

	static void Main () {
		Start();
		Player.Run(Console.In);
	}
}
