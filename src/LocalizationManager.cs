using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager : MonoBehaviour {
	
	bool init = false;
	Dictionary<string, string> mDictionary;
	
	public bool isInitOver(){
		return init;
	}

	
	public void setCurrentLanguage(LanguageInformation lang){
		LoadLanguage(lang.identifier);
	}
	/// <summary>
	/// Load the specified language, reading it from the Resources folder.
	/// </summary>

	public bool LoadLanguage(string locFileName)
	{
		string path = "Languages/";
		
		// Try to load the file as a TextAsset
		TextAsset asset = Resources.Load(path + locFileName, typeof(TextAsset)) as TextAsset;

		if (asset == null)
		{
			Debug.Log (path + locFileName+ " file not found.");
			
			// No localization file -- no data to work with
			return false;
		}
		
		ByteReader reader = new ByteReader(asset);
		Set(reader.ReadDictionary());
		// init turns true only after a file was found and parsed; a missing file leaves the
		// previous dictionary in place.
		init = true;

		return true;
	}
	
	/// <summary>
	/// Set language data directly using a dictionary.
	/// </summary>
	
	public void Set (Dictionary<string, string> dictionary) { mDictionary = dictionary; }
	
	/// <summary>
	/// Localize the specified value.
	/// </summary>
	
	public string GetText (string key){
		string value;
		// A missing key returns the key itself, so untranslated entries show their key instead of
		// failing. mDictionary is null until a language file loads, so calling this earlier
		// throws.
		return mDictionary.TryGetValue(key, out value) ? value : key;
		
		
	}
	
	// Use this for initialization
	void Start (){

	}
}
