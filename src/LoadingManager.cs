/*
 * Persistent scene loader that hides a scene change behind a fading loading screen. LoadScene
 * picks a scene name and starts the loadNewLevel coroutine, which raises the loading camera, fades
 * the screen in, shows either a video or a plain background, loads the scene asynchronously and
 * frees unused assets. When videoLoading is set, the fade-out and the splashScreenOver event wait
 * for the video's onFinished callback; otherwise the coroutine fades out by itself after the load.
 * isLoading is true from the start of a load until its fade-out ends.
 */
using UnityEngine;
using System.Collections;
using System;

/*
 * ADDITIONAL NOTES: We use a UITweener, This class is used by bother the fadeout and fadein
 *	We use IEnumerator to load a new level, "yield" are used to pause a function,
 * It is used here to wait for the transition to be complete before doing the next action
 */
public class LoadingManager : MonoBehaviour {

    public enum LoadingType
	{
		ON_CALL,
		ON_START
	}

	/// <summary>
	/// Set by the most recent Awake and returned by GetInstance; DontDestroyOnLoad keeps this
	/// object alive across scene loads.
	/// </summary>
	private static LoadingManager instance;

	[HideInInspector]
	public bool isLoading;

	public GameObject loadingScreen;
    public UITweener uiTweener;

	public string levelNameToLoad;

    public LoadingType loadingType;

    public Camera loadingManagerCamera;

    public bool videoLoading = false;
    public MobileMovieTexture video;
    public UITexture videoTexture;
    public UITexture bgRegularLoading;
    public UITexture blackBG;
    public UISprite marcusAnim;
    public UILabel loadingLabel;

    public Camera mCamera;

    public UIPanel mainPanel;

	private DataManager dataManager;
	private PlayerDataManager playerDataManager;
	private LocalizationManager localizationManager;


	public float fadeInDuration = 1.5f;
	public float fadeOutDuration = 1.5f;

	private string nextSceneToLoad;

	void Awake()
	{
		instance = this;
        dataManager = DataManager.GetInstance();
        playerDataManager = PlayerDataManager.GetInstance();
		DontDestroyOnLoad(gameObject);
        
        // The screen starts hidden; loadNewLevel and FakeLoading show it.
        loadingScreen.SetActive(false);
    }
    void OnVideoComplete(MobileMovieTexture texture)
    {       
        StartCoroutine("VideoLoadingComplete");
    }

    /// <summary>
    /// Plays the tween in reverse to fade the screen out, waits for it, restores the sound setting
    /// and clears isLoading; the splashScreenOver handlers run here only when videoLoading is on.
    /// </summary>
    IEnumerator VideoLoadingComplete()
    {
        uiTweener.enabled = true;
        uiTweener.duration = fadeOutDuration;
        uiTweener.Play(false);    

        yield return new WaitForSeconds(fadeOutDuration);
        //Se produit avec le son désactivé après chargement 
        if (dataManager != null)
            AudioListener.volume = playerDataManager.IsSoundOn()?1:0;

        if (videoLoading && splashScreenOver != null)
        {
           
            splashScreenOver();
            splashScreenOver = null;
        }

        isLoading = false;
    }

	void Start () {
		// LoadScene reads localizationManager for its label, so it needs this assignment first; an
		// ON_START load follows it here.
		localizationManager = dataManager.getLocalizationManager();
		if(loadingType == LoadingType.ON_START)
		{
			LoadScene(levelNameToLoad, false);
		}
	}

  public delegate void SplashScreenOverHandler();

    /// <summary>
    /// Handlers are called once at the end of a load and the event is then set to null, so
    /// subscribers have to register again for each load.
    /// </summary>
    public event SplashScreenOverHandler splashScreenOver;

    /// <summary>
    /// Shows the loading screen with only the black background, without video, label or animation;
    /// it sets no isLoading flag, loads nothing, and nothing here hides the screen again.
    /// </summary>
    public void FakeLoading()
    {
        mainPanel.alpha = 1;
        loadingScreen.SetActive(true);  
        videoTexture.enabled = false;
        bgRegularLoading.enabled = false;
        blackBG.enabled = true;
        marcusAnim.enabled = false;
        loadingLabel.enabled = false;
    }

    public void LoadScene(string sceneToLoad, bool videoLoad) {
       
        // This runs before any check, so localizationManager must already be set by Start.
        loadingLabel.text = localizationManager.GetText("[LOADING]");

        // The video callback is attached only for video loads and removed otherwise, so a later
        // plain load isn't ended by a video finishing. Removing a handler that was never added
        // does nothing, and removing it first keeps a single one over several video loads.
        if (videoLoad && videoLoading)
        {
            video.onFinished -= OnVideoComplete;
            video.onFinished += OnVideoComplete;
        }
        else if (video != null) {
            video.onFinished -= OnVideoComplete;
        }
                    
               

		// sceneToLoad wins over the Inspector's levelNameToLoad: LoadScene("", false) with
		// levelNameToLoad "MainMenu" loads MainMenu, and if both are empty nothing loads.
		string sceneName = string.Empty;

		if(!string.IsNullOrEmpty(sceneToLoad))
		{
			sceneName = sceneToLoad;
		}
		else if(!string.IsNullOrEmpty(levelNameToLoad))
		{
			sceneName = levelNameToLoad;
		}

		if(string.IsNullOrEmpty(sceneName))
		{
			Debug.LogError("Can't find a scene to load...");
			return;
		}
		
		if(loadingScreen == null)
		{
			Debug.LogError("Can't find loading screen...");	
			return;
		}

		nextSceneToLoad = sceneName;
		// Starting the coroutine by name lets one argument through, here videoLoad.
		StartCoroutine("loadNewLevel", videoLoad);
	}
	
	IEnumerator loadNewLevel(bool videoLoad)
	{	
        // Depth 100 makes the loading camera render above scene cameras with a lower depth.
        mCamera.depth = 100;
        isLoading = true;

        loadingScreen.SetActive(true);  

        uiTweener.duration = fadeInDuration;
        uiTweener.enabled = true;
        // Play(true) runs the tween forward for the fade-in; the fade-outs run it backward with
        // Play(false).
        uiTweener.Play(true);    
        
        marcusAnim.enabled = false;
        loadingLabel.enabled = true;
        
        // An object named "UI Root - MAP", if present, is switched off before the load begins.
        GameObject dirtyCheck = GameObject.Find("UI Root - MAP");
        if (dirtyCheck != null)
            dirtyCheck.SetActive(false);

        // A video is shown only when this call asks for it, videoLoading is on and a video is
        // assigned; if videoLoad is true but one of the others fails, neither branch runs and the
        // images keep their earlier state.
        if(videoLoad && videoLoading && video != null){        
            //will displayed video so that background invisible
            bgRegularLoading.enabled = false;
           
            videoTexture.enabled = true;
            blackBG.enabled = false;
            marcusAnim.enabled = true;
            video.Play();
        }else if(!videoLoad){
            videoTexture.enabled = false;
            bgRegularLoading.enabled = true;
            blackBG.enabled = true;
            marcusAnim.enabled = false;           
        }
        
        // Waiting out the fade-in first means the scene switch happens behind a fully shown
        // screen.
        yield return new WaitForSeconds(fadeInDuration);

        yield return Application.LoadLevelAsync(nextSceneToLoad);

        // Releases assets nothing references after the switch, then forces a managed garbage
        // collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Without a video no onFinished callback will come, so the fade-out is started here.
        if (!videoLoad)
        {
            StartCoroutine(VideoLoadingComplete());
        }

		// With videoLoading off, this coroutine fades out and ends the load itself, running the
		// splashScreenOver handlers once.
		if(!videoLoading){
            uiTweener.enabled = true;
            uiTweener.duration = fadeOutDuration;
            uiTweener.Play(false);    

            yield return new WaitForSeconds(fadeOutDuration);
			if (dataManager != null)
				AudioListener.volume = playerDataManager.IsSoundOn()?1:0;

            if (splashScreenOver != null)
            {
                splashScreenOver();
              
                splashScreenOver = null;

            }

            isLoading = false;
		}
	}

  /// <summary>
  /// CreditsManager calls this before loading MainMenu so that no earlier handler fires when that
  /// load ends.
  /// </summary>
  public void resetEvents()
    {
        splashScreenOver = null;
    }
    /// <summary>
    /// True when no handler is subscribed to splashScreenOver.
    /// </summary>
    public bool isEventNull()
    {
        return (splashScreenOver == null);
    }

    public static LoadingManager GetInstance(){
		return instance;
	}
}
