using UnityEngine;

using System.Collections.Generic;




public class PlayerDataManager : MonoBehaviour
{
	
	static PlayerDataManager instance;//instance of scene manager needed sometime
	
	DataManager dataManager;
	
	void Awake(){
		
		if(instance != null){
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		dataManager = DataManager.GetInstance();
		
		
		localizationManager=gameObject.GetComponent<LocalizationManager>();
		
		es2Settings = new ES2Settings();		
		es2Settings.encrypt =false;
		
		
		GlobalSavePath = Application.persistentDataPath;
		
	}
	

	
	private LanguageData availableLanguages;
	
	private int currentLangIndex = 0;
	private string currentLangIdentifier = "french";
	private bool soundOn=true;
	
	public static string GlobalSavePath;
	
	private int _maxNumber = 0;
	private int _bestScore = 0;
	private bool _removeAds = false;
	
	
	LocalizationManager localizationManager;
	
	[HideInInspector]
	public static ES2Settings es2Settings;
	[HideInInspector]
	public QualityAppSettings qualitySettings = QualityAppSettings.HIGH;
	
	
	public AchievementData[] androidAchievements;
	public AchievementData[] iosAchievements;
	
	//Achievement
	private List<string> unlockedAchievementsList = new List<string>();
	#if UNITY_ANDROID
	private List<GPGAchievementMetadata> achievementListAndroid = new List<GPGAchievementMetadata>();
	#endif
	
	public int BestNumber{
		get {return _maxNumber; }
		set { _maxNumber = value; }
	}
	
	
	public int BestScore{
		get {return _bestScore; }
		set { _bestScore = value; }
	}
	
	public bool RemoveAds{
		get {return _removeAds; }
		set { _removeAds = value; }
	}

	private bool _limitGraphics = true;
	public bool HasLimitedGraphics{
		get {
			return _limitGraphics; 
		}
	}


	public static PlayerDataManager GetInstance()
	{
		return instance;
	}

	void Start () {
		
		
	}
	
	#if UNITY_ANDROID
	public void setAchievementMetadataList(List<GPGAchievementMetadata> list){
		achievementListAndroid= list;
	}
	#endif
	
	public void UpdateBestScore (int newScore)
	{
		
		if (newScore > BestScore)
		{
			BestScore = newScore;
			SavePlayerData(AchievementType.SCORE);
		}
		
		#if UNITY_ANDROID
		
		UpdateAchievements(AchievementType.SCORE, newScore);
		
		#endif
	}
	
	private bool SaveTempAchievement(string id){
		
		if(AlreadyUnlockedAchievement(id)){
			return false;
		}
		
		unlockedAchievementsList.Add(id);
		
		return true;
	}
	
	public void ReportAchievementsIntoLocalSave(){
		
		string filePath = GlobalSavePath+"/saves.txt";
		
		ES2.Save(unlockedAchievementsList,filePath+"?tag="+"unlockedAchievementsList");
		
	}
	
	
	public void SetMaxScoreFromGameCenter( int newMaxScore)
	{
		BestScore = newMaxScore;
		
		#if UNITY_IOS
		iOSGameCenter.ReportScore(BestScore, "yourcompany_simpleendlessrunner_bestscores");
		#endif
	}
	
	public void UpdateAchievements(AchievementType type, int value){
		
		#if UNITY_ANDROID
		
		if(achievementListAndroid!=null && achievementListAndroid.Count>0){
			
			
			foreach(AchievementData ach in androidAchievements){
				
				if (ach.type == type && value >= ach.value && !AlreadyUnlockedAchievement(ach.id) && SaveTempAchievement(ach.id)){
					
					PlayGameServices.unlockAchievement(ach.id,true);
					ReportAchievementsIntoLocalSave();
				}
			}
		}
		
		#elif UNITY_IOS
		
		List<iOSGameCenterAchievementMetadata> achievementList = iOSGameCenter.iosGameCenterAchievementMetadataList();	
		
		foreach(AchievementData ach in iosAchievements){
			
			if (ach.type == type && value >= ach.value){
				
				iOSGameCenter.ReportAchievement(ach.id, 100f);
			}
		}
		
		#endif
	}
	
	public void TestNumberAchievement(int _newNumber){
		
		
		UpdateAchievements(AchievementType.NEW_NUMBER, _newNumber);
	}
	
	public void LoadPlayerData ()
	{	

		string filePath = PlayerDataManager.GlobalSavePath+"/saves.txt";
		
		if (ES2.Exists(filePath+"?tag="+"bestScore")){
			
			int loadedscore = ES2.Load<int>(filePath+"?tag="+"bestScore");
						
			BestScore =loadedscore;
		}
		
		if (ES2.Exists(filePath+"?tag="+"number")){
			
			int loadedNumber = ES2.Load<int>(filePath+"?tag="+"number");
			
			BestNumber = loadedNumber;
		}
		
		if (ES2.Exists(filePath+"?tag="+"removeAds")){
			
			RemoveAds = true;
		}
		if (ES2.Exists(filePath+"?tag="+"unlockedAchievementsList")){
			
			unlockedAchievementsList = ES2.LoadList<string>(filePath+"?tag="+"unlockedAchievementsList");
		}
		
		Debug.Log("SAVES : "+BestScore+" / "+BestNumber+" / "+RemoveAds);

    }
    public void SavePlayerData(AchievementType type)
    {

        string filePath = PlayerDataManager.GlobalSavePath + "/saves.txt";

        switch (type)
        {

            case AchievementType.SCORE:

                ES2.Save(BestScore, filePath + "?tag=" + "bestScore");
                break;

            case AchievementType.NEW_NUMBER:

                ES2.Save(BestNumber, filePath + "?tag=" + "number");
                break;
        }
    }

	public void SaveRemoveAds(){
		
		string filePath = PlayerDataManager.GlobalSavePath+"/saves.txt";
		RemoveAds = true;
		ES2.Save(true,filePath+"?tag="+"removeAds");
	}
	
	private bool AlreadyUnlockedAchievement(string achId){
		
		return unlockedAchievementsList.Contains(achId);
	}
	
	
	public void LoadPlayerConf(LanguageData _availableLanguages)
	{
		string filePath = PlayerDataManager.GlobalSavePath+"/conf.txt";
        availableLanguages = _availableLanguages;

        if (ES2.Exists(filePath+"?tag="+"quality")){
			
			int savedquality = ES2.Load<int>(filePath+"?tag="+"quality");
			
			qualitySettings = (QualityAppSettings)savedquality;
			
		}
		
		if (ES2.Exists(filePath+"?tag="+"soundOn")){
			
			bool savedsoundOn = ES2.Load<bool>(filePath+"?tag="+"soundOn"); 
			
			loadSound(savedsoundOn);
		}
		
		SetQualitySettings();
        LoadLanguages(availableLanguages);
		
	}


	
	private void savePlayerConf(ElementsToSave toSave){
		
		string filePath = PlayerDataManager.GlobalSavePath+"/conf.txt";
		
		switch(toSave){
		case ElementsToSave.OPTIONS:

			break;
			
		case ElementsToSave.MUTE:
			
			ES2.Save(soundOn,filePath+"?tag="+"soundOn");
			
			break;
			
		case ElementsToSave.LANGUAGE:
			
			ES2.Save(currentLangIdentifier,filePath+"?tag="+"language");
			
			break;
			
		case ElementsToSave.QUALITY:
			
			ES2.Save((int)qualitySettings,filePath+"?tag="+"quality");
			break;
			
		}
	}
	
	public void LoadLanguages(LanguageData availableLanguages){
		string filePath = PlayerDataManager.GlobalSavePath+"/conf.txt";
		
		currentLangIdentifier = availableLanguages.defaultLangIdentifier;
		Debug.Log(currentLangIdentifier);
		
        if (ES2.Exists(filePath + "?tag=" + "language"))
        {

            currentLangIdentifier = ES2.Load<string>(filePath + "?tag=" + "language");
        }
        else if (availableLanguages != null)
        {
            // Try to use system language
            string systemLanguage = Application.systemLanguage.ToString().ToLower();

            foreach (LanguageInformation lang in availableLanguages.availableLanguages)
            {
                if (lang.identifier == systemLanguage)
                {
                    currentLangIdentifier = systemLanguage;
                   
                    break;
                }
            }
        }

        LanguageInformation langToload = GetLanguage(currentLangIdentifier);
        Debug.Log(langToload);

        if (langToload != null)
        {
            currentLangIndex = langToload.id;
            localizationManager.setCurrentLanguage(GetLanguage(currentLangIdentifier));
        }
		
	}
	
	public void SetQualitySettings(){
        changeQuality(qualitySettings);
	}
	
	public void changeQuality(QualityAppSettings settings){
		
		#if UNITY_ANDROID
		
		QualitySettings.SetQualityLevel((int)qualitySettings, true);
		
		#else
		
		QualitySettings.SetQualityLevel((int)qualitySettings, true);
		
		#endif
	}
	
	public void changeQuality(){
		
		if ((int)qualitySettings + 1 < System.Enum.GetValues(typeof(QualityAppSettings)).Length)
		{
			qualitySettings = (QualityAppSettings)((int)qualitySettings + 1);
		}
		else
		{
			qualitySettings = QualityAppSettings.FAST;
		}
		
		changeQuality(qualitySettings);
		savePlayerConf(ElementsToSave.QUALITY);
		
	}
	
	
	public void saveLanguage(LanguageInformation lang){
		
		currentLangIdentifier = lang.identifier;

		localizationManager.setCurrentLanguage(lang);
		
		savePlayerConf(ElementsToSave.LANGUAGE);
		
	}
	
	public string getSavedLanguage(){
		
		return currentLangIdentifier;
	}
	
	public LanguageInformation getCurrentLang(){
		
		return GetLanguage(currentLangIndex);
	}
	
	public LanguageInformation GetLanguage(string identifier){
		
		foreach(LanguageInformation aLanguage in availableLanguages.availableLanguages){
			if( aLanguage.identifier == identifier ){
				return aLanguage;
			}
		}
		return null;
	}

    public LanguageInformation GetLanguage(int id)
    {
		
		foreach( LanguageInformation aLanguage in availableLanguages.availableLanguages ){
			
			if( aLanguage.id == id ){
				return aLanguage;
			}
			
		}
		
		return null;
	}
	
	public LanguageInformation OnChangeLanguage(){
        
        if (currentLangIndex + 1 < availableLanguages.availableLanguages.Length)
        {
            currentLangIndex++;
        }
		else
		{
			currentLangIndex = 0;
		}
		
		LanguageInformation currentLanguage = GetLanguage(currentLangIndex);
		saveLanguage(currentLanguage);
		
		return currentLanguage;
	}
	
	
	public bool IsSoundOn(){
		return soundOn;
	}
	
	public void saveSound(bool b){
		loadSound(b);
		
		savePlayerConf(ElementsToSave.MUTE);
	}
	
	public void loadSound(bool b){
		
		soundOn = b;
		AudioListener.volume=(b)?1:0;
	}
}
