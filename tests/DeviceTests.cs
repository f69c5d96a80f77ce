/*
 * Drives the started program through player commands to check device-related behaviour: credits,
 * screenshots, the frame-rate counter, low-end materials and the texture-size and rotation
 * queries. Each test begins with Game.ToMenu, which starts on a new temporary data folder and
 * checks that no script threw on the way to the menu. Restarting with Game.ToMenu(Game.data) keeps
 * the earlier run's files but starts a new captured output.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeviceTests {
	/// <summary>
	/// A PNG opens with an 8-byte signature followed by the IHDR chunk's length and type, so the
	/// width is the big-endian int in bytes 16 to 19 and the height is the one in bytes 20 to 23.
	/// </summary>
	static int PngWidth (byte[] png) {
		return png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
	}

	static int PngHeight (byte[] png) {
		return png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
	}

	[Fact]
	public void CreditsScrollAfterTwoSecondsAndReturnOnceOnATapOrAtTheEnd () {
		Game.ToMenu();
		Game.Run("click PlayButton");
		// Playing once and then restarting on the same folder makes the help open as on a later
		// run, where a rightward drag reaches the credits button.
		Game.ToMenu(Game.data);
		Game.Run("click HelpButton", "drag 100 640 600 640", "click CreditsButton", "wait 2");
		Assert.Equal("Credits", Application.loadedLevelName);
		Transform content = GameObject.Find("CreditsContent").transform;
		Assert.Equal(0f, content.localPosition.y);
		Game.Run("wait 2", "key Space");
		// Two seconds in, the content is still at 0. Two seconds later it has moved up by 1 to 200
		// units, and the Space key does not leave the credits.
		Assert.InRange(content.localPosition.y, 1f, 200f);
		Assert.Equal("Credits", Application.loadedLevelName);

		Game.Run("wait 5", "drag 100 100 100 100", "wait 4");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The main menu has loaded twice in this run's output, once at start and once after the
		// credits. IAP init is logged twice, but the music controller appears only once.
		Assert.Equal(2, Regex.Matches(Game.output.ToString(), "IAP: init").Count);
		Assert.Single(Regex.Matches(Game.Show(), "Music/MusicController: MainMenu"));

		// With no tap, the credits run out on their own within 36 seconds and return to the menu.
		Game.Run("click HelpButton", "drag 100 640 600 640", "click CreditsButton", "wait 36");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ScreenshotCropsTheScoreFrameIntoAPngShownAndSavedToTheGallery () {
		Game.ToMenu();
		Game.ToGame();
		Game.Board("--3--", "33333", "33333", "33333", "-333-");
		// Every tile is a 3, so the game ends and saves a full-screen 720 by 1280 image.
		Game.Run("send Grid clearChain", "wait 1");
		byte[] endGame = File.ReadAllBytes(Path.Combine(Game.data, "EndGame.png"));
		Assert.Equal(720, PngWidth(endGame));
		Assert.Equal(1280, PngHeight(endGame));

		Game.Run("click ScreenshotButton", "wait 0.5");
		string[] shots = Directory.GetFiles(Game.data, "Sansoucis_*.png");
		Assert.Single(shots);
		byte[] png = File.ReadAllBytes(shots[0]);
		Assert.Equal(400, PngWidth(png));
		Assert.Equal(300, PngHeight(png));
		Assert.Equal(png, File.ReadAllBytes(Path.Combine(Game.data, "Gallery", Path.GetFileName(shots[0]))));
		Assert.Equal(400, Game.Find<UITexture>("Preview").mainTexture.width);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void FpsCounterShowsTheAverageRateInItsColourAndNeedsAGuiText () {
		Game.ToMenu();
		Player.frameSeconds = 0.2f;
		Game.Run("wait 1");
		// A steady frame time of 0.2 s averages 5 FPS, shown in red; 0.05 s gives 20 in yellow,
		// and 0.02 s gives 50 in green.
		Assert.Contains("GUI: 5.00 FPS (red)", Game.Show());
		Player.frameSeconds = 0.05f;
		Game.Run("wait 1");
		Assert.Contains("GUI: 20.00 FPS (yellow)", Game.Show());
		Player.frameSeconds = 0.02f;
		Game.Run("wait 1");
		Assert.Contains("GUI: 50.00 FPS (green)", Game.Show());

		HUDFPS bare = new GameObject("BareFPS").AddComponent<HUDFPS>();
		Game.Run("wait 0.1");
		Assert.False(bare.enabled);
		Assert.Contains("UtilityFramesPerSecond needs a GUIText component!", Game.output.ToString());
	}

	static Renderer Swapped<T> (int count, bool skinned) where T : Renderer {
		GameObject go = new GameObject("Model");
		// The object stays inactive until the renderer's materials and the swap settings are in
		// place, so the component starts with them already set.
		go.SetActive(false);
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++) {
			materials[i] = new Material("High" + i);
		}
		T renderer = go.AddComponent<T>();
		renderer.materials = materials;
		ChangeMaterialProperties change = go.AddComponent<ChangeMaterialProperties>();
		change.isSkinnedMesh = skinned;
		change.lowDevicesMaterials = new Material[] { new Material("Low0"), new Material("Low1") };
		go.SetActive(true);
		return renderer;
	}

	[Fact]
	public void LowDeviceMaterialsReplaceTheOriginalsOnlyWhenTheCountsMatch () {
		Game.ToMenu();
		Assert.Equal("BackgroundLow", Game.Find<Renderer>("Decor").materials[0].name);
		Assert.Equal("HexagonsLow", Game.Find<Renderer>("Decor").materials[1].name);

		// Two low materials replace two originals. Against three originals the counts differ, so
		// the high materials stay.
		Assert.Equal("Low1", Swapped<SkinnedMeshRenderer>(2, true).materials[1].name);
		Assert.Equal("High0", Swapped<Renderer>(3, false).materials[0].name);
		Assert.Equal("High2", Swapped<SkinnedMeshRenderer>(3, true).materials[2].name);
	}

	[Fact]
	public void DeviceQueriesAnswerFromTheTextureSizeAndTheDisplay () {
		Game.ToMenu();
		DataManager data = DataManager.GetInstance();
		// Each pair is a max texture size and the quality expected for it: up to 1024 gives 0,
		// 2048 gives 1, and 4096 or more gives 2.
		int[][] sizes = { new[] { 512, 0 }, new[] { 1024, 0 }, new[] { 2048, 1 }, new[] { 4096, 2 }, new[] { 8192, 2 } };
		foreach (int[] size in sizes) {
			SystemInfo.maxTextureSize = size[0];
			Assert.Equal(size[1], data.getAndroidOptimizedQuality());
		}

		AndroidJavaObject.values["getRotation"] = DataManager.ROTATION_0;
		AndroidJavaObject.values["orientation"] = DataManager.ORIENTATION_LANDSCAPE;
		Assert.Equal(DataManager.LANDSCAPE, data.GetDeviceDefaultOrientation());
		AndroidJavaObject.values["getRotation"] = DataManager.ROTATION_90;
		AndroidJavaObject.values["orientation"] = DataManager.ORIENTATION_PORTRAIT;
		// A device that reports portrait while turned 90 degrees is landscape by default; at 180
		// degrees, portrait stays portrait.
		Assert.Equal(DataManager.LANDSCAPE, data.GetDeviceDefaultOrientation());
		AndroidJavaObject.values["getRotation"] = DataManager.ROTATION_180;
		Assert.Equal(DataManager.PORTRAIT, data.GetDeviceDefaultOrientation());
	}
}
