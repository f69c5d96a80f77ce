using System;


using UnityEngine;

[System.Serializable]
public class LanguageInformation {
	
	public int id;
	public string identifier;
	public Texture2D flagTexture;
	public Texture2D flagTextureSelected;
	
	public string text;
	

}

public class DataManager : MonoBehaviour {
	
	static DataManager instance;
	PlayerDataManager playerDataManager;
	
	
	LoadingManager loadingScreen;
	LocalizationManager localizationManager;

	private string currentLangIdentifier ="french";
	private int currentLangIndex = 0;
	private bool isLoadingOver = false;
	private bool soundOn = true;

	public static ES2Settings es2Settings;

	public GameObject splashScreenPrefab;
	private LanguageData availableLanguages;
	private QualityAppSettings qualitySettings;

    public static int ORIENTATION_PORTRAIT = 1, ORIENTATION_LANDSCAPE = 2, ORIENTATION_UNDEFINED;
    public static int ROTATION_0 = 0, ROTATION_180 = 2, ROTATION_270 = 3, ROTATION_90 = 1;
    public static int PORTRAIT_UPSIDEDOWN = 1, LANDSCAPE = 2, PORTRAIT, LANDSCAPE_LEFT = 3;

    public string googlePublicKey;

    AndroidJavaObject mConfig;
    AndroidJavaObject mWindowManager;

#if UNITY_ANDROID
    public int GetDeviceDefaultOrientation()
    {
 
        // 1 - Ask the window manager for the device's orientation:
        if (mWindowManager == null || mConfig == null) 
        {
 
            using (AndroidJavaObject unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mWindowManager = unityActivity.Call<AndroidJavaObject>("getSystemService", "window");
                mConfig = unityActivity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
            }
        }
 
        int deviceOrientation = mWindowManager.Call<AndroidJavaObject>("getDefaultDisplay").Call<int>("getRotation"); 
        int configOrientation = mConfig.Get<int>("orientation"); 
        if ((deviceOrientation == ROTATION_0 || deviceOrientation == ROTATION_180) && configOrientation == ORIENTATION_LANDSCAPE) 
        { 
          // The "natural" orientation of the device is landscape, either right-side-up or upside-down. 
          return LANDSCAPE; 
        }  
        if ((deviceOrientation == ROTATION_90 || deviceOrientation == ROTATION_270) && configOrientation == ORIENTATION_PORTRAIT) 
        { 
          // Turned a quarter while showing portrait, so the "natural" orientation of the device is landscape 
          return LANDSCAPE; 
        }
 
        return PORTRAIT;
    }
#endif


	void Awake() {
        if (GetInstance() != null) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		availableLanguages = Resources.Load("Languages/AvailableLanguages", typeof(LanguageData)) as LanguageData;
	
		
		playerDataManager = GetComponent<PlayerDataManager>();
		localizationManager=gameObject.GetComponent<LocalizationManager>();


        loadingScreen = (LoadingManager)FindObjectOfType(typeof(LoadingManager));
        if (loadingScreen == null && splashScreenPrefab != null)
        {
            GameObject splashScreen = (GameObject)Instantiate(splashScreenPrefab, Vector3.zero, Quaternion.identity);

            loadingScreen = splashScreen.GetComponent<LoadingManager>();
        }

	}

	void Start () {

		InitParameters();
	}

	public void LoadScene (string sceneName) {
        if (loadingScreen != null)
        {
            loadingScreen.LoadScene(sceneName, false);
        }
	}
	
	void InitParameters(){
		
		playerDataManager.LoadPlayerConf(availableLanguages);
		playerDataManager.LoadPlayerData();

		isLoadingOver = true;
	}

	public int getAndroidOptimizedQuality(){
		
		int textureRead = ParamsGetter.maxTextureSize;
		int indexMaxTexture = 0;
		
		switch (textureRead){
			
		case 1024:
			indexMaxTexture = 0;
			break;
			
		case 2048:
			
			indexMaxTexture = 1;
			break;
			
		case 4096:
			indexMaxTexture = 2;
			
			break;
			
		default :
			indexMaxTexture = 0;
			break;
		}
		
		if (textureRead >= 4096){
			indexMaxTexture = 2;
		}
		
		
		
		return indexMaxTexture;
	}
	
	public LocalizationManager getLocalizationManager(){
		return localizationManager;
	}
	
	void saveData(ElementsToSave toSave){
		
		switch(toSave){
		case ElementsToSave.OPTIONS:

			
			break;
			
		case ElementsToSave.MUTE:
			
			string filePath = es2Settings.pcDataPath+"/saves.txt";
			
			ES2.Save(soundOn,filePath+"?tag="+"soundOn");
			
			break;
			
		case ElementsToSave.LANGUAGE:
			
			filePath = es2Settings.pcDataPath+"/saves.txt";
			
			ES2.Save(currentLangIdentifier,filePath+"?tag="+"language");
			
			break;
			
		case ElementsToSave.QUALITY:
			
			filePath = es2Settings.pcDataPath+"/saves.txt";
			
			ES2.Save((int)qualitySettings,filePath+"?tag="+"quality");
			break;
			
		}
		
		
	}
	
	
	public bool IsLoadingOver () {
		return isLoadingOver;
	}
	
	public static DataManager GetInstance () {
		return instance;
	}
	
	public PlayerDataManager getPlayerDataManager () {
		return playerDataManager;
	}
		
}
