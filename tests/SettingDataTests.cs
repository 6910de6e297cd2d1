/*
 * Tests SettingData's start: it removes itself when no StartFlag has run, otherwise picks a
 * language from the UI culture with default values, and a saved setting is read by the next
 * instance through PlayerPrefs.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class SettingDataTests : GameTest
{
	[Fact]
	public void NotStartedSettingDestroysItself()
	{
		SettingData setting = Add<SettingData>("Setting");
		Assert.DoesNotContain(setting.gameObject, Player.Scene);
		Assert.Null(SettingData.Instance);
	}

	[Fact]
	public void StartedSettingLoadsDefaultsInTheSystemLanguage()
	{
		Add<StartFlag>("Start");
		// ko and ja map to their languages; fr maps to SystemLanguage.Unknown and gets english.
		foreach ((string culture, string language) in new[] { ("ko-KR", "korean"), ("ja-JP", "japanese"), ("fr-FR", "english") })
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			// Cleared so each new component is expected to become the instance, as at a fresh
			// start.
			SettingData.Instance = null;
			SettingData setting = Add<SettingData>("Setting");
			Assert.Same(setting, SettingData.Instance);
			Assert.Equal(language, setting.language);
			Assert.Equal(language, Localization.language);
			Assert.Equal(3, setting.rankDisplayType);
			Assert.Equal(1f, MusicManager.volumes[0]);
		}
	}

	[Fact]
	public void SavedSettingIsLoadedByTheNextRun()
	{
		Add<StartFlag>("Start");
		SettingData setting = Add<SettingData>("Setting");
		setting.language = "japanese";
		setting.musicVolume = 0f;
		setting.rankDisplayType = 2;
		setting.SaveSetting();
		// PlayerPrefs are kept, so the second instance reads the saved values: volume 0 on track 0
		// and display type 2.
		SettingData.Instance = null;
		SettingData next = Add<SettingData>("Setting");
		Assert.Equal("japanese", next.language);
		Assert.Equal("japanese", Localization.language);
		Assert.Equal(2, next.rankDisplayType);
		Assert.Equal(0f, MusicManager.volumes[0]);
	}
}
