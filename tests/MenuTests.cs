/*
 * Drives the menu scene through the test host with clicks, escape-key commands, drags and scripted
 * platform answers, then checks printed lines, PlayerPrefs, settled screens and the loaded scene.
 * Platform requests are seen only as "platform: ..." lines collected in Lines, and replies go back
 * in through PhonePlatform.Answer. Each test starts from GameTest's constructor, which resets the
 * host, clears PlayerPrefs and fixes the random seed. ComponentTests reuses the same start to
 * confirm that the scripts of the menu and game scenes come alive.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensWithPlatformRequestsAndSound()
	{
		StartMenu();
		AssertPrinted("platform: Initialize");
		AssertPrinted("platform: Show_Banner_Top_Ads");
		AssertPrinted("platform: GoogleAnalyticsEvent CameToMainMenu");
		Assert.NotNull(Screen<MainMenuItemManager>());
		Assert.True(Camera.main.audio.isPlaying);
		Assert.False(Camera.main.audio.mute);
		Assert.False(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);
		Assert.NotNull(Find("LeaderBoardBtn"));
	}

	[Fact]
	public void PremiumAndCustomBuildsAdjustTheButtons()
	{
		// The build type is set before StartMenu so the menu reads it while building its buttons.
		ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.Premium;
		StartMenu();
		Assert.True(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);
		Assert.NotNull(Find("LeaderBoardBtn"));

		// The host is reset so the second StartMenu opens a fresh menu. PlayerPrefs are not
		// cleared at this point.
		Host.Reset();
		ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.Custom;
		StartMenu();
		Assert.True(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);
		Assert.Null(Find("LeaderBoardBtn"));
	}

	[Fact]
	public void SoundOffAndOnStoreTheSettingAndMute()
	{
		StartMenu();
		Click("SoundOff");
		// A stored 1 means the sound is off and 0 means it is on.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
		Assert.True(Camera.main.audio.mute);
		Assert.True(Screen<MainMenuItemManager>().audio.mute);
		Click("SoundOn");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundStatus"));
		Assert.False(Camera.main.audio.mute);
		Assert.False(Screen<MainMenuItemManager>().audio.mute);
	}

	[Fact]
	public void HelpHidesPartOfTheMenuAndBackReloadsIt()
	{
		StartMenu();
		Click("Help");
		Assert.NotNull(Screen<HelpMenuItemManager>());
		Assert.Null(Find("Subtitle"));
		Assert.NotNull(Find("Title"));
		Click("BackToHomeButton");
		// The count of menu loads goes from 1 after StartMenu to 2 after Back, and escape on the
		// help screen brings it to 3. So on the help screen escape reloads the menu rather than
		// quitting.
		Assert.Equal(2, Lines.FindAll(l => l == "scene: MenuScene").Count);
		Assert.NotNull(Screen<MainMenuItemManager>());
		Click("Help");
		Commands.Run("key escape");
		Assert.Equal(3, Lines.FindAll(l => l == "scene: MenuScene").Count);
	}

	[Fact]
	public void RemoveAdsAsksTheStoreWhichAnswersUnpaid()
	{
		StartMenu();
		Click("RemoveAds");
		// No answer is scripted, so the purchase stays unconfirmed and nothing is stored.
		AssertPrinted("platform: InAppNonConsumable 1");
		Assert.False(PlayerPrefs.HasKey("RemovedAds"));
		Assert.False(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);
	}

	[Fact]
	public void PaidOrRestoredRemoveAdsDisablesTheButton()
	{
		StartMenu();
		Click("RemoveAds");
		// An answer of "true" counts as a fresh purchase.
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", "true");
		AssertPrinted("platform: GoogleAnalyticsEvent RemoveAdsPurchase");
		Assert.Equal(1, PlayerPrefs.GetInt("RemovedAds"));
		Assert.True(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);

		// Both prefs and host are cleared so the restore path starts without RemovedAds set.
		PlayerPrefs.DeleteAll();
		Host.Reset();
		StartMenu();
		Click("RemoveAds");
		// A restore answer also marks the car and theme purchases, not only the ad removal.
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", "Restore_1_2_3");
		AssertPrinted("platform: GoogleAnalyticsEvent RemoveAdsPurchaseRestore");
		Assert.Equal(1, PlayerPrefs.GetInt("RemovedAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoughtCar1"));
		Assert.Equal(1, PlayerPrefs.GetInt("ThemePurchased"));
		Assert.True(Find("RemoveAds").GetComponent<GUIItemButton>().IsDisabled);
	}

	[Fact]
	public void LeaderBoardButtonShowsTheScores()
	{
		StartMenu();
		Click("LeaderBoardBtn");
		AssertPrinted("platform: Show_Score");
	}

	[Fact]
	public void BackOnTheMainMenuQuits()
	{
		StartMenu();
		Commands.Run("key escape");
		AssertPrinted("platform: ApplicationQuit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void DraggedTraySettlesOnTheNearestSlot()
	{
		StartMenu();
		Transform tray = Find("MenuTray").transform;
		float before = tray.localEulerAngles.y;
		// A horizontal drag on a tray item turns the whole tray before it settles.
		Commands.Drag("Store", -150f, 0f);
		Assert.NotEqual(before, tray.localEulerAngles.y);
		Wait(5f);
		// After settling, the angle is a multiple of 72 degrees (360 / 72 = 5 resting slots),
		// compared to 3 decimal places.
		Assert.Equal(0f, tray.localEulerAngles.y % 72f, 3);
		// The drag was long enough that the tray settles on a different slot rather than snapping
		// back to where it started.
		Assert.NotEqual(before, tray.localEulerAngles.y);
	}

	[Fact]
	public void TrayItemsOpenTheirScreensAndScenes()
	{
		StartMenu();
		Click("Credits");
		AssertPrinted("application: open http://www.gamestudio.example/");
		Click("PlayButton");
		Assert.NotNull(Screen<DifficultyMenuItemManager>());
		// Opening the difficulty pop-up resets the library flag to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayFromLibrary"));
		// Cancel is needed first because the tray is removed while the pop-up is shown.
		Click("Cancel");
		Click("Store");
		Assert.Equal("StoreScene", Application.loadedLevelName);
		// Store left the menu scene, so the menu is restarted to reach HighScore.
		Host.Reset();
		StartMenu();
		Click("HighScore");
		Assert.Equal("ScoreScene", Application.loadedLevelName);
	}

	[Fact]
	public void DifficultyPopUpShowsATipAndStartsTheGame()
	{
		StartMenu();
		Click("PlayButton");
		// Any of the four tips is accepted, so the check does not depend on which one the seeded
		// random choice picks.
		string[] tips = { "All Points Are\nMultiplied By the\nSelected Difficulty", "Collect Yellow\nAvoid Red",
			"You can Select\nYour own tracks\nfrom the library", "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely" };
		Assert.Contains(Find("Tip").guiText.text, tips);
		Assert.Null(Find("MenuTray"));
		Click("Hard");
		AssertPrinted("platform: GoogleAnalyticsEvent PlayHard");
		// Hard is stored as difficulty 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void DifficultyPopUpTogglesFullSongAndCancelBringsTheMenuBack()
	{
		StartMenu();
		Click("PlayButton");
		// Full song is the default when the pop-up opens, and the chosen option's button is shown
		// disabled.
		Assert.Equal(1, PlayerPrefs.GetInt("FullSong"));
		Assert.True(Find("FullSong").GetComponent<GUIItemButton>().IsDisabled);
		Click("90SecSong");
		Assert.Equal(0, PlayerPrefs.GetInt("FullSong"));
		Assert.True(Find("90SecSong").GetComponent<GUIItemButton>().IsDisabled);
		Assert.False(Find("FullSong").GetComponent<GUIItemButton>().IsDisabled);
		Click("Cancel");
		Assert.NotNull(Screen<MainMenuItemManager>());
		Assert.NotNull(Find("MenuTray"));
		Assert.NotNull(Find("Title"));
	}

	[Fact]
	public void PlayStartsTheGameStraightAway()
	{
		StartMenu();
		// The flag is preset to 1 to show that PlayBtn clears it before loading the game.
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		Click("PlayBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayFromLibrary"));
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	/// <summary>
	/// Each userdata value sends the loading screen to one scene. loadHome reloads the menu itself.
	/// </summary>
	[Theory]
	[InlineData("playGame", "GameScene")]
	[InlineData("rePlay", "GameScene")]
	[InlineData("loadHome", "MenuScene")]
	[InlineData("loadStore", "StoreScene")]
	[InlineData("loadScore", "ScoreScene")]
	public void LoadingScreenRoutesByUserdata(string userdata, string scene)
	{
		StartMenu();
		ScreenManager screens = Find("ScreenManager").GetComponent<ScreenManager>();
		screens.userdata = userdata;
		screens.LoadScreen("LoadingItemManager");
		Wait(1f);
		Assert.Equal(scene, Application.loadedLevelName);
		// Exactly two scene loads are expected: the first menu load and the routed one.
		Assert.Equal(2, Lines.FindAll(l => l.StartsWith("scene: ")).Count);
	}
}

public class ComponentTests : GameTest
{
	[Fact]
	public void EveryComponentRunsInItsSceneWithoutError()
	{
		StartMenu();
		Vector3 ball = Find("Ball").transform.position;
		// A leftward drag throws the ball, giving it a negative x velocity. One second later it
		// must be more than 3 units left of where it started.
		Commands.Drag("Ball", -200f, 0f);
		Assert.True(Find("Ball").rigidbody.velocity.x < 0f);
		Wait(1f);
		Assert.True(Find("Ball").transform.position.x < ball.x - 3f);
		Assert.NotNull(Find("Banner(Clone)"));
		// An alpha below 1 shows that the splash fade has begun.
		Assert.True(Find("Splash").renderer.material.color.a < 1f);
		System.Type[] menu = { typeof(AudioHandler), typeof(BannerManager), typeof(ChangeTexture), typeof(FadeOutWithMaterial),
			typeof(ObjectTouchInteractionScr), typeof(ParallaxScroll), typeof(ResizePlane), typeof(RotationScr), typeof(ScreenAdjust),
			typeof(Set3dTextColor), typeof(SharedTextMaterial), typeof(WobbleEffect) };
		foreach (System.Type type in menu)
			Assert.NotEmpty(Object.FindObjectsOfType(type));
		Click("PlayButton");
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(SelectedBG)));
		Click("Easy");
		// Four seconds gives the game scene time to load and spawn its path, obstacles and
		// collectables.
		Wait(4f);
		System.Type[] game = { typeof(AudioBar), typeof(CameraShake), typeof(ChangeFogColor),
			typeof(CurveControl), typeof(CurvedControls), typeof(MaterialBatching), typeof(PathManager), typeof(PathComponent),
			typeof(PlayerJump), typeof(PlayerPower), typeof(SoundEffects), typeof(SpectrumAnalyzer), typeof(CarAnimationScr),
			typeof(Obstacle), typeof(SM_randomRotation), typeof(Collectables), typeof(RotateScr) };
		foreach (System.Type type in game)
			Assert.True(Object.FindObjectsOfType(type).Length > 0, type.Name);
		Assert.Empty(Object.FindObjectsOfType(typeof(CFX_AutoDestructShuriken)));
		Assert.DoesNotContain(Lines, l => l.StartsWith("error"));
	}

	[Fact]
	public void TimedDragIsEndedByItsOwnTimerOnly()
	{
		StartMenu();
		ObjectTouchInteractionScr ball = Find("Ball").GetComponent<ObjectTouchInteractionScr>();
		// A limited touch of 1 second is set before any touch happens.
		ball.mbIsLimitedTouchDuration = true;
		ball.mfLimitedTouchDuration = 1f;
		Commands.Click("Ball");
		Wait(0.5f);
		// The earlier click ended at 0.5 s, and this held press starts a new drag.
		Host.PressMouse(true);
		Host.Step();
		FixedJoint joint = Find("Mouse Joint Connector").GetComponent<FixedJoint>();
		Assert.NotNull(joint.connectedBody);
		// At 1.2 s the click's 1-second timer would have run out, yet the joint still holds,
		// because only 0.7 s have passed since the press.
		Wait(0.7f);
		Assert.NotNull(joint.connectedBody);
		// At 1.2 s after the press, the drag's own 1-second limit has released the body.
		Wait(0.5f);
		Assert.Null(joint.connectedBody);
	}
}
