/*
 * Checks that an unknown language fails and leaves loading unfinished, while a known one loads,
 * translates a key and returns an unknown key unchanged.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests {
	[Fact]
	public void LoadsALanguageFileAndFallsBackToTheKey () {
		Player.Reset();
		LocalizationManager localization = new GameObject("Localization").AddComponent<LocalizationManager>();

		Assert.False(localization.LoadLanguage("klingon"));
		Assert.False(localization.isInitOver());
		Assert.True(localization.LoadLanguage("french"));
		Assert.True(localization.isInitOver());
		Assert.Equal("Chargement...", localization.GetText("[LOADING]"));
		Assert.Equal("[MISSING]", localization.GetText("[MISSING]"));
	}
}
