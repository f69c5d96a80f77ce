using UnityEngine;
public static class Scenes {
	public static void Splash () {}
	public static void MainMenu () {}
	public static void Credits () {}
}
