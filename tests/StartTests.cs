/*
 * Drives the game through a scripted harness to check startup. The splash passes through a loading
 * screen into the main menu while the music fades in, and a loading screen already in the splash
 * scene handles later scene loads. The language and quality buttons cycle their settings, write
 * them to conf.txt, and the tests check that restarting with that data keeps them.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void SplashLoadsThroughTheLoadingScreenIntoTheMainMenu () {
		Game.Start();
		Game.Run("wait 0.5");
		Assert.Contains("LoadingScreen(Clone)/Screen/Label: Loading...", Game.Show());
		Assert.DoesNotContain("PlayButton", Game.Show());

		Game.Run("wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		AudioSource music = Game.Find<AudioSource>("MusicController");
		// The waits add up to 2 seconds, so the music is partway through its fade. By 4.5 seconds
		// it reaches 0.6.
		Assert.InRange(music.volume, 0.01f, 0.59f);

		Game.Run("wait 2.5");
		string screen = Game.Show();
		Assert.Contains("MainMenuPanel/PlayButton [PlayButton]", screen);
		Assert.Contains("MainMenuPanel/BestScore: 0", screen);
		Assert.Contains("Music/MusicController: MainMenu", screen);
		Assert.DoesNotContain("Loading...", screen);
		Assert.Equal(0.6f, music.volume, 3);
		Assert.Empty(Player.errors);

		// An empty name loads the default scene, and a manager with no video still loads.
		GameObject menu = GameObject.Find("MainMenuPanel");
		LoadingManager.GetInstance().video = null;
		DataManager.GetInstance().LoadScene("");
		Game.Run("wait 4");
		// Unity treats a destroyed object as false. The reload therefore replaced the old panel
		// with a new active one.
		Assert.False(menu);
		Assert.True(Game.Active("MainMenuPanel"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void ALoadingScreenAlreadyInTheSplashSceneIsTheOneThatLoadsScenes () {
		Game.Start();
		Player.Register("Splash", () => {
			Scenes.Splash();
			// Building the splash scene and then instantiating the splash prefab means a loading
			// screen exists before any load. That screen must then carry the MainMenu and Credits
			// loads.
			Object.Instantiate(GameObject.Find("DataManager").GetComponent<DataManager>().splashScreenPrefab, Vector3.zero, Quaternion.identity);
		});
		Player.Reset();
		Application.LoadLevelAsync("Splash");
		Game.Run("wait 4");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		DataManager.GetInstance().LoadScene("Credits");
		Game.Run("wait 2");
		Assert.Equal("Credits", Application.loadedLevelName);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void LanguageButtonCyclesAndTheChoiceOutlivesARestart () {
		Game.ToMenu();
		LocalizationManager localization = DataManager.GetInstance().getLocalizationManager();
		Assert.Equal("Loading...", localization.GetText("[LOADING]"));

		Game.Run("click LanguageButton");
		Assert.Equal("Chargement...", localization.GetText("[LOADING]"));
		// The chosen language is stored in conf.txt as a quoted name.
		Assert.Contains("\"french\"", Game.Saved("conf.txt"));

		Game.Start(Game.data);
		Game.Run("wait 0.5");
		Assert.Contains("Screen/Label: Chargement...", Game.Show());

		Game.Run("wait 4", "click LanguageButton");
		Assert.Equal("Loading...", DataManager.GetInstance().getLocalizationManager().GetText("[LOADING]"));
		Assert.Contains("\"english\"", Game.Saved("conf.txt"));
	}

	[Fact]
	public void WithNoLanguageSavedTheSystemLanguageIsUsed () {
		Game.Start();
		// The language is set before the first wait, so startup reads it. French maps to "french",
		// and German falls back to "english".
		Application.systemLanguage = SystemLanguage.French;
		Game.Run("wait 0.5");
		Assert.Equal("french", PlayerDataManager.GetInstance().getSavedLanguage());

		Game.Start();
		Application.systemLanguage = SystemLanguage.German;
		Game.Run("wait 0.5");
		Assert.Equal("english", PlayerDataManager.GetInstance().getSavedLanguage());
	}

	[Fact]
	public void QualityButtonCyclesTheQualityLevelAndSavesIt () {
		Game.ToMenu();
		Assert.Equal((int)QualityAppSettings.HIGH, QualitySettings.GetQualityLevel());

		Game.Run("click QualityButton");
		Assert.Equal((int)QualityAppSettings.FAST, QualitySettings.GetQualityLevel());
		// FAST is written as 0 and HIGH as 1 on a tab-separated line.
		Assert.Contains("quality\t0", Game.Saved("conf.txt"));
		Game.ToMenu(Game.data);
		Assert.Equal((int)QualityAppSettings.FAST, QualitySettings.GetQualityLevel());

		Game.Run("click QualityButton");
		Assert.Equal((int)QualityAppSettings.HIGH, QualitySettings.GetQualityLevel());
		Assert.Contains("quality\t1", Game.Saved("conf.txt"));
	}
}
