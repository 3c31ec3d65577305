/*
 * Opens the score and store scenes directly, with PlayerPrefs preset beforehand, and checks how
 * they show and change stored values. The score table formats names and scores from numbered keys.
 * The store swaps tab trays, marks the chosen theme, turns its tray to the chosen slot, and
 * records purchases when platform answers arrive.
 */
using UnityEngine;
using Xunit;

public class StoreAndScoreTests : GameTest
{
	[Fact]
	public void HighScoreTableCutsLongNamesAndLeavesZeroBlank()
	{
		PlayerPrefs.SetString("HighScoreTrack_1", "A Very Long Track Name That Goes On");
		PlayerPrefs.SetInt("HighScoreValue_1", 4200);
		PlayerPrefs.SetString("HighScoreTrack_2", "Short");
		PlayerPrefs.SetInt("HighScoreValue_2", 0);
		LoadScene("ScoreScene");
		// This name keeps its first 27 characters, followed by "...".
		Assert.Equal("1. A Very Long Track Name That...", Find("Track1").guiText.text);
		Assert.Equal("4200", Find("Score1").guiText.text);
		Assert.Equal("2. Short", Find("Track2").guiText.text);
		// A score of 0 shows as an empty string, not "0".
		Assert.Equal("", Find("Score2").guiText.text);
		// A slot with no stored track still shows its number prefix.
		Assert.Equal("10. ", Find("Track10").guiText.text);
		Click("GameCenter");
		AssertPrinted("platform: Show_Score");
		Click("BackButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void StoreTabsShowTheirTrays()
	{
		LoadScene("StoreScene");
		Assert.NotNull(Find("VehicleTray"));
		Assert.Null(Find("ThemeTray"));
		Click("ThemeButton");
		Assert.NotNull(Find("ThemeTray"));
		Assert.Null(Find("VehicleTray"));
		// Same checks reference identity: the active tab shows its own selected texture object.
		Assert.Same(Find("ThemeButton").GetComponent<ChangeTexture>()._SelectedTexture, TextureOf("ThemeButton"));
		Click("ExtrasButton");
		Assert.NotNull(Find("ExtrasTray"));
		Assert.Null(Find("ThemeTray"));
		Click("BackButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void ThemesNeedThePurchase()
	{
		LoadScene("StoreScene");
		Click("ThemeButton");
		Click("Theme3");
		AssertPrinted("platform: InAppNonConsumable 3");
		// Without a confirmed purchase, picking a theme neither selects nor stores it.
		Assert.Equal(0, PlayerPrefs.GetInt("ThemeSelected"));
		Assert.False(PlayerPrefs.HasKey("ThemePurchased"));
	}

	[Fact]
	public void PurchasedThemesAreStoredMarkedAndTurned()
	{
		PlayerPrefs.SetInt("ThemePurchased", 1);
		PlayerPrefs.SetInt("ThemeSelected", 1);
		LoadScene("StoreScene");
		Click("ThemeButton");
		Transform tray = Find("ThemeTray").transform;
		// A selected index of 1 turns the tray to 1 × 72 degrees.
		Assert.Equal(72f, tray.localEulerAngles.y, 3);
		Click("Theme3");
		// Theme3 is stored as index 2.
		Assert.Equal(2, PlayerPrefs.GetInt("ThemeSelected"));
		Assert.Same(Find("Select3").GetComponent<ChangeTexture>()._SelectedTexture, TextureOf("Select3"));
		Assert.Same(Find("Select2").GetComponent<ChangeTexture>()._NormalTexture, TextureOf("Select2"));
		float before = tray.localEulerAngles.y;
		// The arrow turns the tray by whole slots, so it settles on a multiple of 72 degrees.
		Click("ArrowRight");
		Wait(5f);
		Assert.NotEqual(before, tray.localEulerAngles.y);
		Assert.Equal(0f, tray.localEulerAngles.y % 72f, 3);
	}

	[Fact]
	public void ThemePurchaseAnswersMarkItBought()
	{
		LoadScene("StoreScene");
		Click("ThemeButton");
		Click("Theme2");
		// The answer uses "3" after Theme2 was clicked, the same argument Theme3 sent, so it does
		// not name the theme's number.
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", "true");
		Assert.Equal(1, PlayerPrefs.GetInt("ThemePurchased"));

		PlayerPrefs.DeleteAll();
		// After clearing, an unrequested restore answer still sets the theme, ad and car
		// purchases.
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", "Restore_1_2_3");
		AssertPrinted("platform: GoogleAnalyticsEvent ThemePurchaseRestore");
		Assert.Equal(1, PlayerPrefs.GetInt("ThemePurchased"));
		Assert.Equal(1, PlayerPrefs.GetInt("RemovedAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoughtCar1"));
	}
}
