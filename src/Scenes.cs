/*
 * Builds each scene in code. Splash, MainMenu and Credits create GameObjects, add components and
 * fill their serialized fields by name, and Program.Start registers each builder with Player under
 * its scene name. The helpers build on each other: Obj makes and parents an object, and Add
 * attaches a component and passes name–value pairs to Set, which forwards each pair to Player.Set.
 * Button, Label, Sprite and Sound are made from those. Objects that refer to each other are
 * created first and wired afterwards with Set, which is why the grid gets its fields last. Splash
 * also registers the Android achievements with PlayGameServices, whose unlockAchievement fails for
 * ids it does not hold.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene's objects and wires them, as the scene files do in the editor.
/// </summary>
public static class Scenes {

	// ---------------------------------------------------------------------------
	// Helpers

	static GameObject Obj (string name, GameObject parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root; the top-level objects of all three
		// scenes rely on this.
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Adds a component and sets its fields, given as name, value pairs.
	/// </summary>
	static T Add<T> (GameObject go, params object[] fields) where T : Component {
		T component = go.AddComponent<T>();
		Set(component, fields);
		return component;
	}

	/// <summary>
	/// Reads the arguments as alternating name and value, so ("text", "0") makes one Player.Set
	/// call and no arguments set nothing. An odd count throws IndexOutOfRangeException on the last
	/// name, and a name that is not a string throws InvalidCastException.
	/// </summary>
	static void Set (object target, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) {
			Player.Set(target, (string)fields[i], fields[i + 1]);
		}
	}

	/// <summary>
	/// Returns the same object so the call can wrap a creation; MainMenu starts the in-game, end
	/// and help panels, JumpOn and the popup container hidden this way.
	/// </summary>
	static GameObject Inactive (GameObject go) {
		go.SetActive(false);
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text) {
		return Add<UILabel>(Obj(name, parent), "text", text);
	}

	static UISprite Sprite (string name, GameObject parent) {
		// The sprite name is the object name, so Sprite("SoundOn", parent) shows sprite SoundOn.
		return Add<UISprite>(Obj(name, parent), "spriteName", name);
	}

	/// <summary>
	/// The delegate keeps the target and the arguments from build time; MainMenu's credits button
	/// stores "Credits" as its one argument.
	/// </summary>
	static EventDelegate Call (MonoBehaviour target, string method, params object[] args) {
		return new EventDelegate(target, method, args);
	}

	/// <summary>
	/// A tappable object: a sprite, a collider and a trigger running onClick.
	/// </summary>
	static GameObject Button (string name, GameObject parent, params EventDelegate[] onClick) {
		// The onClick delegates keep the order given, so PlayButton hides the main menu before it
		// shows the game panel. With no delegates, as for SoundButton, the caller adds them later.
		GameObject button = Sprite(name, parent).gameObject;
		button.AddComponent<Collider>();
		button.AddComponent<UIEventTrigger>().onClick.AddRange(onClick);
		return button;
	}

	static T Disabled<T> (T behaviour) where T : Behaviour {
		// Tweeners made here start switched off; the UITweener shown advances only while enabled,
		// so each waits until it is played.
		behaviour.enabled = false;
		return behaviour;
	}

	static AudioClip Clip (string name) {
		return new AudioClip(name, 1f);
	}

	static SoundLaunch Sound (string name, GameObject parent) {
		return Add<SoundLaunch>(Obj(name, parent), "clip", Clip(name));
	}

	/// <summary>
	/// Puts a SoundLaunch for name and a SoundListLaunch on one object, with count clips named
	/// name1 to nameCount. SoundList("HexSelectSound", sounds, 5) gives HexSelectSound1 to
	/// HexSelectSound5, and a count of zero gives an empty list.
	/// </summary>
	static SoundListLaunch SoundList (string name, GameObject parent, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = Clip(name + (i + 1));
		}
		SoundLaunch launch = Sound(name, parent);
		return Add<SoundListLaunch>(launch.gameObject, "m_soundLaunch", launch, "m_clipList", clips);
	}

	// ---------------------------------------------------------------------------
	// Splash

	public static void Splash () {
		GameObject data = Obj("DataManager", null);
		AchievementData[] achievements = {
			new AchievementData { id = "achievement_score_25", type = AchievementType.SCORE, value = 25 },
			new AchievementData { id = "achievement_tile_5", type = AchievementType.NEW_NUMBER, value = 5 },
			new AchievementData { id = "achievement_remove_ads", type = AchievementType.REMOVE_ADS, value = 1 }
		};
		// Android gets the three achievements and iOS an empty array.
		Add<PlayerDataManager>(data, "androidAchievements", achievements, "iosAchievements", new AchievementData[0]);
		// LoadingScreen is built first and passed through Player.Prefab for DataManager's
		// splashScreenPrefab.
		Add<DataManager>(data, "splashScreenPrefab", LoadingScreen());
		data.AddComponent<LocalizationManager>();

		// Each id is registered so PlayGameServices.unlockAchievement finds it; an id that is not
		// registered raises unlockAchievementFailedEvent instead.
		foreach (AchievementData achievement in achievements) {
			PlayGameServices.achievements.Add(new GPGAchievementMetadata { achievementId = achievement.id });
		}
	}

	static GameObject LoadingScreen () {
		GameObject root = Obj("LoadingScreen", null);
		LoadingManager loading = root.AddComponent<LoadingManager>();
		// The same camera fills both loadingManagerCamera and mCamera below.
		Camera camera = root.AddComponent<Camera>();
		UIPanel panel = root.AddComponent<UIPanel>();
		// The fade sits on the root beside the UIPanel, so TweenAlpha drives the panel's alpha
		// from 0 to 1 rather than a widget colour.
		TweenAlpha fade = Disabled(Add<TweenAlpha>(root, "from", 0f, "to", 1f));
		MobileMovieTexture movie = root.AddComponent<MobileMovieTexture>();

		GameObject screen = Obj("Screen", root);
		// Names MainMenu as the level to load, which is the name Program registers, and turns
		// videoLoading off while still wiring the movie and its texture.
		Set(loading, "loadingScreen", screen, "uiTweener", fade, "levelNameToLoad", "MainMenu",
			"loadingType", LoadingManager.LoadingType.ON_START, "loadingManagerCamera", camera, "mCamera", camera,
			"videoLoading", false, "video", movie, "mainPanel", panel,
			"videoTexture", Obj("Video", screen).AddComponent<UITexture>(),
			"bgRegularLoading", Obj("Background", screen).AddComponent<UITexture>(),
			"blackBG", Obj("Black", screen).AddComponent<UITexture>(),
			"marcusAnim", Sprite("Anim", screen),
			"loadingLabel", Label("Label", screen, ""));
		return Player.Prefab(root);
	}

	// ---------------------------------------------------------------------------
	// MainMenu

	public static void MainMenu () {
		// Fetched before anything is built; the language and quality buttons and the grid all call
		// this one instance.
		PlayerDataManager playerData = PlayerDataManager.GetInstance();

		GameObject sound = Obj("Sound", null);
		// Three effect channels, plus a fourth AudioSource on the same object for ambient sound.
		AudioSource[] fxChannels = { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() };
		Add<SoundManager>(sound, "audioFxChannels", fxChannels, "audioAmbiant", sound.AddComponent<AudioSource>());

		GameObject music = Obj("MusicController", Obj("Music", null));
		music.AddComponent<AudioSource>();
		ClipAudio menuMusic = new ClipAudio { id = "MainMenu", audioClips = new AudioClip[] { new AudioClip("MainMenu", 90f) } };
		Add<MusicController>(music, "clipAudios", new ClipAudio[] { menuMusic });

		// PlayHavenManager sets its static Instance on Awake, and the two content requesters below
		// show content only through that instance.
		Obj("PlayHaven", null).AddComponent<PlayHavenManager>();

		GameObject social = Obj("Social", null);
		SocialManager socialManager = Add<SocialManager>(social, "androidLeaderboardId", "leaderboard_best_score", "androidAdMobBannerId", "banner_bottom");
		InAppManager inApp = Add<InAppManager>(social, "socialManager", socialManager, "androidSKU", "remove_ads",
			"waitingForBuyingToBeComplete", Label("WaitingForBuying", social, "...").gameObject,
			"waitingForRestoreToBeComplete", Label("WaitingForRestore", social, "...").gameObject);
		// SocialManager and InAppManager refer to each other, so InAppManager gets socialManager
		// when it is created and socialManager gets inApp here, along with Diffusion and both
		// PlayHaven requesters.
		Set(socialManager, "inAppManager", inApp, "diffusion", social.AddComponent<Diffusion>(),
			"contentRequesterMoreGames", Add<PlayHaven.PlayHavenContentRequester>(Obj("MoreGamesRequester", social), "placement", "more_games"),
			"contentRequesterInterstitial", Add<PlayHaven.PlayHavenContentRequester>(Obj("InterstitialRequester", social), "placement", "game_over"));

		GameObject sounds = Obj("Sounds", null);
		SoundLaunch swipeSound = Sound("SwipeSound", sounds);

		GameObject cameraObject = Obj("Camera", null);
		cameraObject.AddComponent<Camera>();
		ScreenShotController screenshot = cameraObject.AddComponent<ScreenShotController>();

		GameObject fps = Obj("FPS", null);
		fps.AddComponent<GUIText>();
		fps.AddComponent<HUDFPS>();

		GameObject decor = Obj("Decor", null);
		Add<Renderer>(decor, "materials", new Material[] { new Material("Background"), new Material("Hexagons") });
		Add<ChangeMaterialProperties>(decor, "lowDevicesMaterials", new Material[] { new Material("BackgroundLow"), new Material("HexagonsLow") });

		GameObject mainMenuPanel = Obj("MainMenuPanel", null);
		// Each ObjectActivation targets its own panel, and buttons switch panels by calling
		// activateFalse on one and activateTrue on another; only the main menu starts active.
		ObjectActivation mainMenu = Add<ObjectActivation>(mainMenuPanel, "target", mainMenuPanel);
		mainMenuPanel.AddComponent<AndroidButtonQuit>();
		GameObject inGamePanel = Inactive(Obj("InGamePanel", null));
		ObjectActivation inGame = Add<ObjectActivation>(inGamePanel, "target", inGamePanel);
		inGamePanel.AddComponent<SocialBannerActivator>();
		GameObject endPanel = Inactive(Obj("EndPanel", null));
		ObjectActivation end = Add<ObjectActivation>(endPanel, "target", endPanel);
		GameObject helpPanel = Inactive(Obj("HelpPanel", null));
		ObjectActivation help = Add<ObjectActivation>(helpPanel, "target", helpPanel);
		GameObject popupObject = Obj("Popup", null);
		ConfirmationPopup popup = popupObject.AddComponent<ConfirmationPopup>();

		// Main menu
		UILabel bestLabel = Label("BestScore", mainMenuPanel, "0");
		ScoringRequest menuBest = Add<ScoringRequest>(bestLabel.gameObject, "m_scoreTag", "BestScore", "m_DisplayLabel", bestLabel);
		Button("PlayButton", mainMenuPanel, Call(mainMenu, "activateFalse"), Call(inGame, "activateTrue"));
		Button("HelpButton", mainMenuPanel, Call(mainMenu, "activateFalse"), Call(help, "activateTrue"));
		GameObject soundButton = Button("SoundButton", mainMenuPanel);
		SoundButton soundToggle = Add<SoundButton>(soundButton, "soundType", eSoundType.Both,
			"soundOnSprite", Sprite("SoundOn", soundButton), "soundOffSprite", Sprite("SoundOff", soundButton));
		// toggleSound is added only now because its target is the SoundButton component, which has
		// to be added to the finished button first.
		soundButton.GetComponent<UIEventTrigger>().onClick.Add(Call(soundToggle, "toggleSound"));
		Button("LanguageButton", mainMenuPanel, Call(playerData, "OnChangeLanguage"));
		Button("QualityButton", mainMenuPanel, Call(playerData, "changeQuality"));
		Button("LeaderboardButton", mainMenuPanel, Call(socialManager, "OnPressOnLeaderboardButton"));
		Button("AchievementsButton", mainMenuPanel, Call(socialManager, "OnPressOnAchievementsButton"));
		Button("RemoveAdsButton", mainMenuPanel, Call(socialManager, "OnPressOnRemoveAdsButton"));
		Button("MoreGamesButton", mainMenuPanel, Call(socialManager, "OnPressOnMoreGamesButton"));
		Set(socialManager, "restoreInAppButton", Button("RestoreButton", mainMenuPanel, Call(inApp, "OnRestoreInApps")));

		// In game
		GameObject gridObject = Obj("Grid", inGamePanel);
		NextaGrid grid = gridObject.AddComponent<NextaGrid>();
		List<Nextagon> tiles = new List<Nextagon>();
		// Only cells where existsAtPos is true get a tile, named Hex0, Hex1 and so on in
		// row-then-column order. existsAtPos runs before any of the grid's fields are set.
		for (int row = 0; row < 5; row++) {
			for (int column = 0; column < 5; column++) {
				if (grid.existsAtPos(row, column)) {
					tiles.Add(Tile(gridObject, tiles.Count));
				}
			}
		}
		// Values fall from 30 toward 1 over the first eight entries. i = 0 gives 30; i = 1 gives
		// Lerp(30, 1, 0.125) = 26.375, which rounds to 26. From i = 8 on, Unity's Lerp clamps t to
		// 1, so every later entry is 1.
		int[] odds = new int[28];
		for (int i = 0; i < odds.Length; i++) {
			odds[i] = Mathf.RoundToInt(Mathf.Lerp(30f, 1f, i / 8f));
		}
		UILabel score = Label("Score", inGamePanel, "0");
		UISprite bestSprite = Sprite("BestSprite", inGamePanel);

		GameObject jumpButton = Sprite("JumpButton", inGamePanel).gameObject;
		jumpButton.AddComponent<Collider>();
		GameObject jumpOn = Inactive(Sprite("JumpOn", jumpButton).gameObject);
		WidgetColorSwitcher jumpColor = Add<WidgetColorSwitcher>(Sprite("JumpColor", jumpButton).gameObject,
			"m_colors", new Color[] { Color.white, Color.yellow });
		UILabel jumpCount = Label("JumpCount", jumpButton, "0");
		ObjectActivation jumpActivation = Add<ObjectActivation>(jumpButton, "target", jumpOn);
		// Pressing rather than clicking runs three steps in order: the grid enables the jump,
		// JumpOn toggles, and the colour switcher toggles.
		jumpButton.AddComponent<UIEventTrigger>().onPress.AddRange(new EventDelegate[] {
			Call(grid, "enableJump"), Call(jumpActivation, "toggleActivation"), Call(jumpColor, "Toggle") });

		GameObject jumpFeedback = Sprite("JumpFeedback", inGamePanel).gameObject;
		TweenPosition jumpFeedbackTween = Disabled(Add<TweenPosition>(jumpFeedback, "to", new Vector3(0f, 20f, 0f), "duration", 0.5f));
		jumpFeedback.AddComponent<Collider>();
		TweenColor jumpFeedbackColor = Disabled(Add<TweenColor>(Sprite("JumpFeedbackColor", inGamePanel).gameObject, "to", Color.yellow, "duration", 0.5f));
		// The +1 label starts fully transparent, and its TweenAlpha raises alpha from 0 to 1 once
		// played. The grid receives the object, not the tween.
		UILabel jumpAdded = Add<UILabel>(Obj("JumpAdded", inGamePanel), "text", "+1", "color", new Color(1f, 1f, 1f, 0f));
		Disabled(Add<TweenAlpha>(jumpAdded.gameObject, "from", 0f, "to", 1f, "duration", 0.3f));

		GameObject cancelButton = Sprite("CancelButton", inGamePanel).gameObject;
		TweenColor cancelColor = Disabled(Add<TweenColor>(cancelButton, "to", Color.red, "duration", 0.5f));
		cancelButton.AddComponent<Collider>();
		UIEventTrigger cancelTrigger = cancelButton.AddComponent<UIEventTrigger>();
		// Pressing starts the cancel chain and releasing stops it; UIEventTrigger runs onPress on
		// press down and onRelease on release.
		cancelTrigger.onPress.Add(Call(grid, "startCancelChain"));
		cancelTrigger.onRelease.Add(Call(grid, "stopCancelChain"));

		GameObject backButton = Sprite("BackButton", inGamePanel).gameObject;
		backButton.AddComponent<Collider>();
		// BackButton holds both panel switches and the popup with its question. Pressing calls
		// OnAsk, and AndroidButtonReturn sits on the same object.
		BackButton back = Add<BackButton>(backButton, "m_ingamePanel", inGame, "m_mainMenuPanel", mainMenu, "m_popup", popup,
			"m_popupText", "Back to the main menu?");
		backButton.AddComponent<UIEventTrigger>().onPress.Add(Call(back, "OnAsk"));
		backButton.AddComponent<AndroidButtonReturn>();

		// This trigger has no sprite or collider; TriggerClickOnEnable holds it, and its click
		// runs initGrid.
		GameObject startTrigger = Obj("StartTrigger", inGamePanel);
		UIEventTrigger start = startTrigger.AddComponent<UIEventTrigger>();
		start.onClick.Add(Call(grid, "initGrid"));
		Add<TriggerClickOnEnable>(startTrigger, "m_NGUITrigger", start);

		// End of game
		UILabel endScore = Label("EndScore", endPanel, "0");
		UILabel endBestLabel = Label("EndBest", endPanel, "0");
		ScoringRequest endBest = Add<ScoringRequest>(endBestLabel.gameObject, "m_scoreTag", "BestScore", "m_DisplayLabel", endBestLabel);
		GameObject scoreFrame = Obj("ScoreFrame", endPanel);
		scoreFrame.AddComponent<Renderer>();
		// The frame sits 200 units up, scaled to 400 by 300. ScreenShotController gets it as
		// container, with the preview texture and the screenshot button as saveBtn.
		scoreFrame.transform.localPosition = new Vector3(0f, 200f, 0f);
		scoreFrame.transform.localScale = new Vector3(400f, 300f, 1f);
		UITexture preview = Obj("Preview", endPanel).AddComponent<UITexture>();
		GameObject screenshotButton = Button("ScreenshotButton", endPanel, Call(screenshot, "TakeScreenshot"));
		Set(screenshot, "container", scoreFrame, "previewPic", preview, "saveBtn", screenshotButton);
		Set(socialManager, "shareButton", Button("ShareButton", endPanel, Call(socialManager, "OnPressOnShareButton")));
		// Replay and Menu hide the end panel first, then show the game or the menu.
		Button("ReplayButton", endPanel, Call(end, "activateFalse"), Call(inGame, "activateTrue"));
		Button("MenuButton", endPanel, Call(end, "activateFalse"), Call(mainMenu, "activateTrue"));

		// Tutorial
		TutoBinder binder = helpPanel.AddComponent<TutoBinder>();
		SwipeDetection swipe = helpPanel.AddComponent<SwipeDetection>();
		GameObject pages = Obj("Pages", helpPanel);
		// Three sprite pages and a plain Page4 that holds the play and credits sub-pages; the four
		// dots below match the four pages.
		GameObject[] pageList = { Sprite("Page1", pages).gameObject, Sprite("Page2", pages).gameObject, Sprite("Page3", pages).gameObject, Obj("Page4", pages) };
		GameObject page4 = pageList[3];
		GameObject pagePlay = Obj("PagePlay", page4);
		Button("TutoPlayButton", pagePlay, Call(help, "activateFalse"), Call(inGame, "activateTrue"));
		GameObject pageCredit = Obj("PageCredit", page4);
		// DataManager.GetInstance is read while building and the delegate keeps that instance;
		// "Credits" is the scene name Program registers.
		Button("CreditsButton", pageCredit, Call(DataManager.GetInstance(), "LoadScene", "Credits"));
		GameObject dots = Obj("Dots", helpPanel);
		GameObject[] dotList = new GameObject[4];
		for (int i = 0; i < dotList.Length; i++) {
			dotList[i] = Sprite("Dot" + (i + 1), dots).gameObject;
		}
		// TutoBinder later fetches both switches with GetComponent, so they have to be added
		// before that Set.
		Add<ListActivationSwitch>(pages, "m_targets", pageList, "m_actionOnEnable", "activateFirst");
		Add<ListActivationSwitch>(dots, "m_targets", dotList, "m_actionOnEnable", "activateFirst");
		GameObject tutoBack = Button("TutoBackButton", helpPanel, Call(help, "activateFalse"), Call(mainMenu, "activateTrue"));
		Set(binder, "m_tutoSwipe", swipe, "m_tutoPages", pages.GetComponent<ListActivationSwitch>(), "m_tutoDots", dots.GetComponent<ListActivationSwitch>(),
			"m_swipeSound", swipeSound, "m_backButton", tutoBack, "m_pagePlay", pagePlay, "m_pageCredit", pageCredit);

		// Popup
		GameObject container = Inactive(Obj("PopupContainer", popupObject));
		// The container starts hidden; ConfirmationPopup gets it and its label, and the confirm
		// and close buttons sit inside it.
		Set(popup, "m_messageLabel", Label("PopupLabel", container, ""), "m_popupContainer", container);
		Button("ConfirmButton", container, Call(popup, "OnConfirm"));
		Button("CloseButton", container, Call(popup, "OnClose"));

		// Set last, once every tile, label, tween, panel switch and sound it names exists. The
		// select and validate sounds are five-clip lists; the others are single sounds.
		Set(grid, "playerDataManager", playerData, "inGameActivator", inGame, "endGameActivator", end, "helpActivator", help,
			"NextagonContainer", gridObject.transform, "freeNextagons", tiles, "odds", odds,
			"jumpLabel", jumpCount, "jumpFeedbackTween", jumpFeedbackTween, "jumpFeedbackTweenColor", jumpFeedbackColor,
			"cancelFeedbackTweenColor", cancelColor, "jumpAddedTweenObject", jumpAdded.gameObject, "jumpTrigger", jumpButton,
			"inGameBestSprite", bestSprite, "scoreLabel", score, "scoreLabelEnd", endScore,
			"mainMenuMaxScore", menuBest, "endMenuMaxScore", endBest,
			"m_hexFallSound", Sound("HexFallSound", sounds), "m_hexSelectSound", SoundList("HexSelectSound", sounds, 5),
			"m_hexValidateSound", SoundList("HexValidateSound", sounds, 5), "m_jumpUseSound", Sound("JumpUseSound", sounds),
			"m_jumpCreateSound", Sound("JumpCreateSound", sounds), "m_gameLostSound", Sound("GameLostSound", sounds),
			"m_newHighscoreSound", Sound("NewHighscoreSound", sounds));
	}

	/// <summary>
	/// One tile: a sprite that moves, a collider, a number label that pops and a fading transition.
	/// </summary>
	static Nextagon Tile (GameObject grid, int index) {
		GameObject tile = Obj("Hex" + index, grid);
		tile.AddComponent<UISprite>();
		// All three tweens start disabled: the tile's 0.3 s move, the label's 0.2 s scale to 1.3
		// and the transition's 0.3 s fade from 1 to 0.
		Disabled(Add<TweenPosition>(tile, "duration", 0.3f));
		tile.AddComponent<Collider>();
		UILabel label = Label("Label", tile, "");
		Disabled(Add<TweenScale>(label.gameObject, "to", new Vector3(1.3f, 1.3f, 1f), "duration", 0.2f));
		UISprite transition = Obj("Transition", tile).AddComponent<UISprite>();
		Disabled(Add<TweenAlpha>(transition.gameObject, "from", 1f, "to", 0f, "duration", 0.3f));
		// Nextagon is added after the transition sprite exists so its field is filled at creation;
		// the tile's own UISprite gets no sprite name.
		Nextagon hex = Add<Nextagon>(tile, "transitionSprite", transition, "stateRecentDuration", 0.5f);
		tile.AddComponent<UIEventTrigger>().onClick.Add(Call(hex, "OnSelectHex"));
		return hex;
	}

	// ---------------------------------------------------------------------------
	// Credits

	public static void Credits () {
		GameObject credits = Obj("Credits", null);
		GameObject content = Obj("CreditsContent", credits);
		Label("Title", content, "Credits");
		Label("Thanks", content, "Thank you for playing");
		// Both labels live under CreditsContent, which CreditsManager receives as creditsContent
		// along with a yToReach of 1600.
		Add<CreditsManager>(credits, "creditsContent", content, "yToReach", 1600f);
	}
}
