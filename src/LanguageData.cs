using UnityEngine;

/// <summary>
/// The languages the game offers, loaded from Resources/Languages/AvailableLanguages.
/// </summary>
public class LanguageData : ScriptableObject {
	public string defaultLangIdentifier;
	public LanguageInformation[] availableLanguages;
}
