/*
 * Links the game to Google Play Games sign-in, leaderboard and achievements, AdMob banners,
 * PlayHaven content requests and an Android share plugin, and holds the handlers UI buttons call.
 * Awake stores the singleton, creates the Java bridges and hooks PlayHaven events; Start reads the
 * player data and localized share texts and tries a silent sign-in; OnEnable and OnDisable add and
 * remove the same set of Play Games callbacks. playerDataManager is only assigned in Start, so
 * methods reading it need Start to have run. Actions needing sign-in start authentication when
 * signed out, and only a pending score is sent once sign-in succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Prime31;

public class SocialManager : MonoBehaviour {

	private DataManager dataManager;
	private PlayerDataManager playerDataManager;
	private LocalizationManager localizationManager;
	public string shareTitle;
	public string shareContent;
	public string iosLeaderboardId = "YOUR_IOS_LEADERBOARD_ID";
	public string androidLeaderboardId;
	public string iosAdMobBannerId;
	public string androidAdMobBannerId;
	public InAppManager inAppManager;
    public PlayHaven.PlayHavenContentRequester contentRequesterMoreGames;
	public PlayHaven.PlayHavenContentRequester contentRequesterInterstitial;
	public Diffusion diffusion;
	public GameObject shareButton;
	public GameObject restoreInAppButton;

	/// <summary>
	/// Set when PushScore had to authenticate first; authenticationSucceededEvent then submits
	/// scoreToPost and clears it.
	/// </summary>
	bool delayPostScore = false;
	/// <summary>
	/// Last values passed to PushScore; ShareScore puts both into the share text.
	/// </summary>
	int scoreToPost = 0;
	int numberToPost = 0;
	int maxScoreFromGameCenter = 0;
	/// <summary>
	/// Lets authenticationFailedEvent retry with an interactive sign-in once for the component's
	/// lifetime; nothing sets it back to true.
	/// </summary>
	bool firstAndroidLoginAttempt = true;
	
	/// <summary>
	/// Turned off when ads are removed, at Start or after a purchase, so GameLaunched creates no
	/// banner.
	/// </summary>
	bool hasToDisplaybanner = true;
	
	/// <summary>
	/// Set by every DisplayAds call and cleared in Reload when PlayHaven content is dismissed.
	/// </summary>
	bool waitForReload = false;

	AndroidJavaClass sharePluginClass;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject currActivity;

	/// <summary>
	/// Set in Awake; the newest SocialManager replaces any earlier one.
	/// </summary>
	private static SocialManager m_instance;
	
	public static SocialManager Instance
	{
		get
		{	
			return m_instance;	
		}
	}

	public void OnPressOnAchievementsButton()
	{
		ShowAchievements();
	} 
	
	public void OnPressOnLeaderboardButton()
	{
		ShowGameCenter();
    }

    public void OnPressOnRemoveAdsButton()
    {
        inAppManager.OnBuyremoveAds();
    }

    public void OnPressOnShareButton()
    {
        ShareScore();
    }

    public void OnPressOnMoreGamesButton()
    {
        contentRequesterMoreGames.Request();
    }

    /// <summary>
    /// Acts only the first time: saves RemoveAds, counts the REMOVE_ADS achievement by 1 and
    /// removes the current banner; later calls find RemoveAds set and do nothing.
    /// </summary>
    public void OnSucceedRemoveAds() {
        if (!playerDataManager.RemoveAds) {
            playerDataManager.SaveRemoveAds();
            playerDataManager.UpdateAchievements(AchievementType.REMOVE_ADS, 1);
            hasToDisplaybanner = false;
            AdMob.destroyBanner();
        }
    }
    
    /// <summary>
    /// When signed out this only starts authentication and nothing opens the leaderboard
    /// afterwards, so the player has to press again.
    /// </summary>
    void ShowGameCenter()
	{
		if(!PlayGameServices.isSignedIn()){
			PlayGameServices.authenticate();
			return;
		}
		PlayGameServices.showLeaderboard(androidLeaderboardId, GPGLeaderboardTimeScope.AllTime);
	}
	
	void ShareScore()
	{

        // Every capital X becomes the score and every YY the number: with shareContent "Score X in
        // YY moves", score 120 and number 3 give "Score 120 in 3 moves". X is replaced first, and
        // the digits it inserts can't form a new YY.
        string scoreTxt = shareContent.Replace("X", "" + scoreToPost).Replace("YY", "" + numberToPost);
	
	     // Passes the title, a fixed middle string and the text to the static share method of the
	     // Java class created in Awake.
	     sharePluginClass.CallStatic("share", new object[] { shareTitle, " ? ", scoreTxt });
	}
	
	/// <summary>
	/// Same sign-in rule as ShowGameCenter: a signed-out press only authenticates.
	/// </summary>
	void ShowAchievements()
	{
		if(!PlayGameServices.isSignedIn()){
			PlayGameServices.authenticate();
			return;
		}
		PlayGameServices.showAchievements();
	}
	
	/// <summary>
	/// Creates a smart banner at the bottom centre unless ads were removed.
	/// </summary>
	public void GameLaunched() {
	
		if (hasToDisplaybanner)
		{
			AdMob.createBanner(iosAdMobBannerId, androidAdMobBannerId, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
		}
    }

    /// <summary>
    /// Destroys the banner whether or not one was created.
    /// </summary>
    public void GameFinished()
    {
		AdMob.destroyBanner();
    }
    
	/// <summary>
	/// waitForReload is set even when RemoveAds skips the interstitial request.
	/// </summary>
	public void DisplayAds() {
        waitForReload = true;
		if(!playerDataManager.RemoveAds)
			contentRequesterInterstitial.Request();
	}
	
	void Awake()
	{
		// DataManager must already exist, since its localization manager is read right away.
		dataManager = DataManager.GetInstance();
		localizationManager = dataManager.getLocalizationManager();
		
		m_instance = this;
		
		// Bridges to the share plugin class and to the Unity player's current activity, created
		// once per component.
		sharePluginClass = new AndroidJavaClass("com.ari.tool.UnityAndroidTool");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currActivity  = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Unity's object-to-bool test skips a button that is unassigned or destroyed.
        if (restoreInAppButton)
        { 		
            restoreInAppButton.SetActive(false);
        }

        // PlayHaven callbacks are hooked only if PlayHavenManager.Instance exists when this Awake
        // runs; a manager created later gets no handlers from here.
        if(PlayHavenManager.Instance)
		{
            PlayHavenManager.Instance.OnDismissContent += instance_OnDismissContent;
			PlayHavenManager.Instance.OnErrorContentRequest += Instance_OnErrorContent;
			PlayHavenManager.Instance.OnErrorOpenRequest += Instance_OnErrorContent;
			PlayHavenManager.Instance.OnErrorMetadataRequest += Instance_OnErrorContent;
		}
	}
	/// <summary>
	/// Shared by the content, open and metadata error events; it only logs.
	/// </summary>
	private void Instance_OnErrorContent(int requestId, PlayHaven.Error e)
	{
		Debug.Log("Error : " + e);
	}
	
	
	/// <summary>
	/// Dismissing any PlayHaven content, such as the interstitial, leads to Reload.
	/// </summary>
	private void instance_OnDismissContent(int requestId, PlayHaven.DismissType dismissType)
	{
		Debug.Log("Dismiss : " + dismissType);
		Reload();
	}
	
	/// <summary>
	/// Cancels every pending PlayHaven request and clears waitForReload.
	/// </summary>
	void Reload()
	{
		Debug.Log("Reload");
		PlayHavenManager.Instance.CancelAllPendingRequests();

       if (waitForReload)
            waitForReload = false;
	}


	// Use this for initialization
	void Start () {
		// playerDataManager is first set here; every method using it depends on Start having run.
		playerDataManager = dataManager.getPlayerDataManager();
		// ConnectToGameCenter may write achievement metadata into playerDataManager, so it has to
		// come after the line above.
		ConnectToGameCenter();
		// The localized texts replace whatever the Inspector held for shareTitle and shareContent.
		shareTitle = localizationManager.GetText("[SHARE_TITLE]");
		shareContent = localizationManager.GetText("[SHARE_CONTENT]");
		
		if(playerDataManager.RemoveAds)
		{
			hasToDisplaybanner = false;
		}

	}
	
	/// <summary>
	/// Places both toasts at the bottom centre, then tries to sign in without UI; if already signed
	/// in, leaderboard scores and achievement metadata load now, otherwise
	/// authenticationSucceededEvent loads them once sign-in succeeds.
	/// </summary>
	public void ConnectToGameCenter()
	{


		PlayGameServices.enableDebugLog(true);
        PlayGameServices.setAchievementToastSettings( GPGToastPlacement.CenterBottom, 0 );
        PlayGameServices.setWelcomeBackToastSettings( GPGToastPlacement.CenterBottom, 0 );
		PlayGameServices.attemptSilentAuthentication();
		
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.loadScoresForLeaderboard(androidLeaderboardId, GPGLeaderboardTimeScope.AllTime, false, true);
			playerDataManager.setAchievementMetadataList(PlayGameServices.getAllAchievementMetadata());

        } 
	}
    
	/// <summary>
	/// Both values are kept for ShareScore even when submission must wait, and only score goes to
	/// the leaderboard; calling again before sign-in completes overwrites the pending score.
	/// </summary>
	public void PushScore(int score, int number)
	{
		scoreToPost = score;
		numberToPost = number;
		if(!PlayGameServices.isSignedIn())
		{
			delayPostScore = true;
			PlayGameServices.authenticate();
		}
		else
		{
			delayPostScore = false;
			PlayGameServices.submitScore(androidLeaderboardId, scoreToPost);
		}
	}
	
	/// <summary>
	/// GPGManager events are static, so a handler left on them would outlive this object; each +=
	/// here has its -= in OnDisable, and re-enabling adds each handler once, not twice.
	/// </summary>
	void OnEnable()
	{
		PlayGameServices.enableDebugLog( true );
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
		GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
		GPGManager.finishedSharingEvent += finishedSharingEvent;
		GPGManager.loadPlayerCompletedEvent += loadPlayerCompletedEvent;
		GPGManager.userSignedOutEvent += userSignedOutEvent;
		
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		
		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
		
		GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;
		
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		
		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
	}


	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
		GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
		GPGManager.finishedSharingEvent -= finishedSharingEvent;
		GPGManager.loadPlayerCompletedEvent -= loadPlayerCompletedEvent;
		GPGManager.userSignedOutEvent -= userSignedOutEvent;
		
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;

		GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
		
		GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;
		
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;

		GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
	}
	

#region events
	
	/// <summary>
	/// Sends a score PushScore deferred, then loads the same leaderboard scores and achievement
	/// metadata as ConnectToGameCenter.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );
		Debug.Log(PlayGameServices.getLocalPlayerInfo().name);
		Debug.Log(PlayGameServices.getLocalPlayerInfo().playerId);
		
		if(delayPostScore) {
			delayPostScore = false;
			PlayGameServices.submitScore(androidLeaderboardId, scoreToPost);
		}
		
		PlayGameServices.loadScoresForLeaderboard(androidLeaderboardId, GPGLeaderboardTimeScope.AllTime, false, true);
		playerDataManager.setAchievementMetadataList(PlayGameServices.getAllAchievementMetadata());
	}
	
	
	/// <summary>
	/// The first failure, whichever attempt caused it, is retried with interactive authenticate if
	/// still signed out; later failures are only logged.
	/// </summary>
	void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
		if (firstAndroidLoginAttempt) {
			firstAndroidLoginAttempt = false ;
			if(!PlayGameServices.isSignedIn()){
				PlayGameServices.authenticate();
			}		
		}
	}


	void licenseCheckFailedEvent()
	{
		Debug.Log( "licenseCheckFailedEvent" );
	}
	

	/// <summary>
	/// This and the next two handlers are subscribed but leave their results unused.
	/// </summary>
	void profileImageLoadedAtPathEvent( string path )
	{
	}


	void finishedSharingEvent( string errorOrNull )
	{
	}


	void loadPlayerCompletedEvent( GPGPlayerInfo playerInfo, string error )
	{
	}
	
	
	void userSignedOutEvent()
	{
		Debug.Log( "userSignedOutEvent" );
	}


	void unlockAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
	}
	
	
	void incrementAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	void incrementAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
	}
	
	
	void revealAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}
	
	
	void revealAchievementSucceededEvent( string achievementId )
	{
		Debug.Log( "revealAchievementSucceededEvent: " + achievementId );
	}
	
	
	void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	
	void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log( "submitScoreSucceededEvent" );
		Utils.logObject( scoreReport );
	}
	
	
	void loadScoresFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	
	void loadScoresSucceededEvent( List<GPGScore> scores )
	{
		Debug.Log( "loadScoresSucceededEvent" );
		Utils.logObject( scores );
		
		// Only the player's own best is asked for, so the first entry is this player's best score,
		// cast to int. A null or empty list keeps the stored maximum.
		if(scores != null && scores.Count > 0) {
			int maxScore = (int)scores[0].value;
			Debug.Log("MAX VALUE = " + maxScore);
			playerDataManager.SetMaxScoreFromGameCenter(maxScore);
		}
	}
	
	#endregion
}
