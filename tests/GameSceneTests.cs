/*
 * Plays GameScene and checks its rules: steering, obstacles and bonuses, lives from the life bar,
 * scoring, pause and shield, the results screen and high-score table, spawn pacing, the equalizer,
 * the clock and loading the player's own track. StartGame loads the scene at Difficulty 2. The
 * properties below look the scene's objects up by name on every read, and Play and EndGame drive
 * the life bar to keep a run going or to end it. Assertions read component fields, PlayerPrefs and
 * printed lines such as platform requests and scene loads.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
	/// <summary>
	/// Looking the objects up on every read keeps these properties right after Retry reloads the
	/// scene.
	/// </summary>
	Equalizer Equalizer { get { return Find("Equalizer").GetComponent<Equalizer>(); } }
	CarScript Car { get { return Find("Car").GetComponent<CarScript>(); } }
	ScoreManager Scores { get { return Find("ScoreManager").GetComponent<ScoreManager>(); } }
	ObstacleManager Obstacles { get { return Find("ObstacleManager").GetComponent<ObstacleManager>(); } }

	void StartGame()
	{
		PlayerPrefs.SetInt("Difficulty", 2);
		LoadScene("GameScene");
	}

	/// <summary>
	/// Keeps the life bar full while the game runs, so it does not end.
	/// </summary>
	void Play(float seconds)
	{
		for (float t = 0f; t < seconds; t += 1f)
		{
			// The bar is refilled before each one-second wait, so play is counted in whole
			// seconds: Play(2.5f) waits three times.
			Car._LifeProgress._dummyCompletion = 1f;
			Wait(1f);
		}
	}

	/// <summary>
	/// The bar empties in one frame, and the score is set after that frame but before the
	/// one-second wait; the results tests then find exactly that score on screen and in
	/// PlayerPrefs.
	/// </summary>
	void EndGame(int score)
	{
		Car._LifeProgress._dummyCompletion = 0f;
		Host.Step();
		Scores._Score = score;
		Wait(1f);
	}

	[Fact]
	public void TrackPlaysAndTheWorldMovesOn()
	{
		PlayerPrefs.SetInt("CarSelected", 1);
		StartGame();
		Assert.NotNull(Find("CarModel(Clone)"));
		Assert.Equal("Default Track", Equalizer.GetSongName());
		Assert.True(Equalizer.audio.isPlaying);
		Assert.True(Equalizer.audio.loop);
		float z = Camera.main.transform.position.z;
		float red = RenderSettings.fogColor.r;
		Play(2f);
		// The camera must cover more than 100 units a second.
		Assert.True(Camera.main.transform.position.z > z + 200f);
		Assert.NotEqual(red, RenderSettings.fogColor.r);
		Assert.NotEqual(Vector2.zero, Find("CurvedWorld").GetComponent<CurvedControls>().Offset);
		Assert.Equal(2f, Camera.main.GetComponent<CameraScr>().mfCurrentSpeed);
		float completion = Equalizer._AudioBar._Completion;
		Assert.True(completion > 0f);
		Play(60f);
		Assert.Equal(4f, Camera.main.GetComponent<CameraScr>().mfCurrentSpeed);
		Assert.True(Equalizer._AudioBar._Completion > completion);
		foreach (PathComponent section in Object.FindObjectsOfType(typeof(PathComponent)))
			Assert.True(section.transform.position.z > Camera.main.transform.position.z - 434f);
		Assert.Null(Screen<CompletePopUpItemManager>());
		// 2 + 60 + 28 = 90 seconds, the 1:30 run length that the clock test reads; the results
		// pop-up must appear only now.
		Play(28f);
		Assert.NotNull(Screen<CompletePopUpItemManager>());
		Assert.DoesNotContain(Lines, l => l.StartsWith("error"));
	}

	[Fact]
	public void KeysAndTiltSteerWithinTheRoadAndSpaceJumps()
	{
		StartGame();
		Commands.Hold("left", 1f);
		// Holding left, then right, stops at x = -4.5 and x = 4.5, so steering is clamped to the
		// edges of the road.
		Assert.Equal(-4.5f, Camera.main.transform.position.x, 2);
		Commands.Hold("right", 2f);
		Assert.Equal(4.5f, Camera.main.transform.position.x, 2);
		Commands.Run("tilt -0.5");
		Wait(0.1f);
		Assert.True(Camera.main.transform.position.x < 0f);
		Commands.Run("tilt 0");
		float y = Car.transform.position.y;
		Commands.Run("key space");
		Wait(1.5f);
		Assert.True(Car.transform.position.y > y + 0.1f);
	}

	[Fact]
	public void ObstacleCostsALifeAndBonusAddsPointsAndLife()
	{
		StartGame();
		Obstacles._Debug = true;
		Car._LifeProgress._dummyCompletion = 0.7f;
		Host.Step();
		// 0.7 lies in the third quarter of the bar, which gives 3 lives before the hit.
		Assert.Equal(3, Car._iLife);
		Object.Instantiate(Obstacles._ObstaclePrefab, Car.transform.position, Quaternion.identity);
		Host.Step();
		Assert.Equal(2, Car._iLife);
		Assert.True(Camera.main.GetComponent<CameraShake>().Shaking);
		AssertPrinted("audio: Main Camera plays hit");
		int score = Scores._Score;
		Object.Instantiate(Obstacles._BousPrefab, Car.transform.position, Quaternion.identity);
		Host.Step();
		// A bonus adds 150 points and wins back the life that the obstacle took.
		Assert.Equal(score + 150, Scores._Score);
		Assert.Equal(3, Car._iLife);
		Assert.NotNull(Find("EnergyBall"));
	}

	[Fact]
	public void PatternsSpawnInTheLanesAhead()
	{
		StartGame();
		Play(4f);
		Object[] spawned = Object.FindObjectsOfType(typeof(Obstacle));
		Assert.NotEmpty(spawned);
		foreach (Obstacle obstacle in spawned)
			Assert.Contains(obstacle.transform.position.x, new float[] { -3.5f, 0f, 3.5f });
	}

	[Fact]
	public void ScoreTicksAndAnimatedTextFloatsAway()
	{
		StartGame();
		Obstacles._Debug = true;
		int score = Scores._Score;
		Wait(4.2f);
		Assert.Equal(score + 20, Scores._Score);
		Assert.Equal(Scores._Score.ToString(), Find("Score").GetComponent<TextMesh>().text);

		Scores.doAnimatedText("+150", Color.white, new Vector3(0f, 0f, 5f));
		Host.Step();
		GameObject text = Find("ScoreIndicator(Clone)");
		float y = text.transform.position.y;
		Wait(0.6f);
		// The indicator rises 2 units in 0.6 s; by 1.2 s it has left the scene and its text is
		// fully transparent.
		Assert.Equal(y + 2f, text.transform.position.y, 1);
		Wait(0.6f);
		Assert.Null(Find("ScoreIndicator(Clone)"));
		Assert.Equal(0f, text.GetComponent<TextMesh>().renderer.material.color.a);
	}

	[Fact]
	public void EmptyLifeBarEndsTheGame()
	{
		StartGame();
		// With no refills the bar runs out within 13 s, and the music volume then falls to 0 over
		// about the next 3 s.
		Wait(13f);
		Assert.Equal(0, Car._iLife);
		Assert.NotNull(Screen<CompletePopUpItemManager>());
		Assert.True(Obstacles.mbWaitingForStartSignal);
		Assert.True(Equalizer.audio.volume < 1f);
		Wait(3f);
		Assert.Equal(0f, Equalizer.audio.volume);
	}

	[Fact]
	public void PauseFreezesTheGameAndResumes()
	{
		StartGame();
		Click("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Screen<PausePopUpItemManager>());
		AssertPrinted("platform: Show_FullScreen_Ads");
		Assert.False(Equalizer.audio.isPlaying);
		// Pausing must also stop the car's animations by setting each state's speed to 0.
		foreach (AnimationState state in Car._Animation)
			Assert.Equal(0f, state.speed);
		float z = Camera.main.transform.position.z;
		Wait(1f);
		Assert.Equal(z, Camera.main.transform.position.z);
		Click("PlayButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Screen<HudMenuItemManager>());
		Assert.True(Equalizer.audio.isPlaying);
		Commands.Run("key escape");
		Wait(1f);
		Assert.Equal(0f, Time.timeScale);
		Commands.Run("key escape");
		Wait(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Screen<HudMenuItemManager>());
	}

	[Fact]
	public void ShieldGuardsTheCarUntilItsWarningEnds()
	{
		StartGame();
		Click("PauseButton");
		Click("Shield");
		Assert.True(Car.Invisible);
		Assert.NotNull(Find("Shield(Clone)"));
		// A second click on Shield while the shield is active does not cancel it; the shield ends
		// by itself within 3 s of play.
		Click("Shield");
		Click("PlayButton");
		Assert.True(Car.Invisible);
		Play(3f);
		Assert.False(Car.Invisible);
		Assert.Null(Find("Shield(Clone)"));
	}

	[Fact]
	public void PauseHomeAndRetryLeaveTheGame()
	{
		StartGame();
		Click("PauseButton");
		Click("RetryButton");
		// Retry reloads the same scene, which prints a second "scene: GameScene" line, and
		// restores time scale 1.
		Assert.Equal(2, Lines.FindAll(l => l == "scene: GameScene").Count);
		Assert.Equal(1f, Time.timeScale);
		Wait(1f);
		Click("PauseButton");
		Click("HomeButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ResultsShowTheScoreKeepItAndShareIt()
	{
		StartGame();
		EndGame(1500);
		Assert.Equal("Almost There Try Again. You Scored", Find("ReviewText").guiText.text);
		Assert.Equal("1500", Find("ScoreValue").guiText.text);
		Assert.Equal("Default Track", Find("SongName").guiText.text);
		Assert.Equal("Default Track", PlayerPrefs.GetString("HighScoreTrack_1"));
		Assert.Equal(1500, PlayerPrefs.GetInt("HighScoreValue_1"));
		AssertPrinted("platform: Send_Score 1500");
		AssertPrinted("platform: RateApplication");
		AssertPrinted("platform: Show_FullScreen_Ads");
		Click("ShareButton");
		AssertPrinted("platform: ShareScore 1500");
		Click("RetryButton");
		Assert.Equal(2, Lines.FindAll(l => l == "scene: GameScene").Count);
		EndGame(0);
		Click("HomeButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void RatingPromptComesEveryTenthGameAndCustomBuildsCannotShare()
	{
		PlayerPrefs.SetInt("NumberOfGamesPlayed", 3);
		ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.Custom;
		StartGame();
		EndGame(10);
		Assert.DoesNotContain("platform: RateApplication", Lines);
		// The finished game raised the count from 3 to 4 with no rating prompt, and a Custom build
		// has no share button. From 10, the next finished game shows the prompt.
		Assert.Equal(4, PlayerPrefs.GetInt("NumberOfGamesPlayed"));
		Assert.Null(Find("ShareButton"));
		PlayerPrefs.SetInt("NumberOfGamesPlayed", 10);
		Click("RetryButton");
		EndGame(10);
		AssertPrinted("platform: RateApplication");
	}

	/// <summary>
	/// 1000 and 1001 fall on either side of one band edge; each other case gives its own line.
	/// </summary>
	[Theory]
	[InlineData(0, "Wanna Try Again. You Scored")]
	[InlineData(1000, "Can Do Better Than That. You Scored")]
	[InlineData(1001, "Almost There Try Again. You Scored")]
	[InlineData(5001, "That was Good. You Scored")]
	[InlineData(10001, "That was Amazing!!! You Scored")]
	[InlineData(20001, "Magnificent. You Scored")]
	public void RatingLineFollowsTheScoreBand(int score, string line)
	{
		StartGame();
		EndGame(score);
		Assert.Equal(line, Find("ReviewText").guiText.text);
	}

	[Fact]
	public void ScoresGoIntoTheTopTenInOrder()
	{
		for (int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetString("HighScoreTrack_" + i, "Track " + i);
			// Seeds a full table in which Track i scores 110 - 10i, from 100 for Track 1 down to
			// 10 for Track 10.
			PlayerPrefs.SetInt("HighScoreValue_" + i, 110 - 10 * i);
		}
		StartGame();
		Scores._Score = 0;
		Scores.saveScoreForTrack();
		// A score of 0 is below the lowest entry of 10, so it changes nothing and is not sent.
		Assert.DoesNotContain("platform: Send_Score 0", Lines);
		Assert.Equal("Track 1", PlayerPrefs.GetString("HighScoreTrack_1"));
		// 90 ties with Track 2's 90 and goes in ahead of it at place 2. Track 2 to Track 9 move
		// down one place, and Track 10's 10 drops off the table, leaving Track 9's 20 last.
		Scores._Score = 90;
		Scores.saveScoreForTrack();
		Assert.Equal("Track 1", PlayerPrefs.GetString("HighScoreTrack_1"));
		Assert.Equal("Default Track", PlayerPrefs.GetString("HighScoreTrack_2"));
		Assert.Equal(90, PlayerPrefs.GetInt("HighScoreValue_2"));
		Assert.Equal("Track 2", PlayerPrefs.GetString("HighScoreTrack_3"));
		Assert.Equal("Track 9", PlayerPrefs.GetString("HighScoreTrack_10"));
		Assert.Equal(20, PlayerPrefs.GetInt("HighScoreValue_10"));
	}

	/// <summary>
	/// Each value sits inside one quarter of the bar and gives that quarter's number of lives. 1.5
	/// overfills the bar, still gives 4, and must be cut back to at most 1.
	/// </summary>
	[Theory]
	[InlineData(0.2f, 1)]
	[InlineData(0.4f, 2)]
	[InlineData(0.7f, 3)]
	[InlineData(0.9f, 4)]
	[InlineData(1.5f, 4)]
	public void LivesFollowTheQuartersOfTheBar(float bar, int lives)
	{
		StartGame();
		Obstacles._Debug = true;
		Car._LifeProgress._dummyCompletion = bar;
		Host.Step();
		Assert.Equal(lives, Car._iLife);
		Assert.True(Car._LifeProgress._dummyCompletion <= 1f);
	}

	[Fact]
	public void SpectrumChangeSetsTheSpawnPacing()
	{
		ObstacleManager obstacles = new GameObject().AddComponent<ObstacleManager>();
		BannerManager banners = new GameObject().AddComponent<BannerManager>();
		// mfRequiredCount is private, so it is read by reflection; if the field is renamed,
		// GetField returns null and GetValue throws.
		FieldInfo obstacleWait = typeof(ObstacleManager).GetField("mfRequiredCount", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo bannerWait = typeof(BannerManager).GetField("mfRequiredCount", BindingFlags.NonPublic | BindingFlags.Instance);
		// Row i is fed to both managers, which must then hold obstacleWaits[i] and bannerWaits[i]
		// to three decimals; for example, {1, 0} gives 9 for obstacles but 1 for banners.
		float[][] beats = { new float[] { 1f, 0f }, new float[] { 0.5f, 0.1f }, new float[] { 1f, 0.2f }, new float[] { 10f, 10f } };
		float[] obstacleWaits = { 9f, 1.5f, 1.3f, 1f };
		float[] bannerWaits = { 1f, 1.5f, 1.3f, 1.3f };
		for (int i = 0; i < beats.Length; i++)
		{
			obstacles.ValuesFromBeats(beats[i]);
			banners.ValuesFromBeats(beats[i]);
			Assert.Equal(obstacleWaits[i], (float)obstacleWait.GetValue(obstacles), 3);
			Assert.Equal(bannerWaits[i], (float)bannerWait.GetValue(banners), 3);
		}
	}

	[Fact]
	public void EqualizerBarShowsMoreUnitsForALouderBand()
	{
		StartGame();
		EqualizerBar bar = Find("Bar1").GetComponent<EqualizerBar>();
		// A level of 0.6 lights the units up to index 2. A level of -1 still lights the first
		// unit, and 5 reaches unit 3.
		bar.setVolumeLevel(0.6f);
		Assert.True(bar._EqualizerUnits[2].activeSelf);
		Assert.False(bar._EqualizerUnits[3].activeSelf);
		bar.setVolumeLevel(-1f);
		Assert.True(bar._EqualizerUnits[0].activeSelf);
		Assert.False(bar._EqualizerUnits[1].activeSelf);
		bar.setVolumeLevel(5f);
		Assert.True(bar._EqualizerUnits[3].activeSelf);
	}

	[Fact]
	public void ClockShowsTheRunLengthThenTheTimePlayed()
	{
		// Time is frozen before loading so the clock can be read before any play. It first shows
		// the 1:30 run length; once time runs, it shows the time played, 0:05 after 5.05 s.
		Time.timeScale = 0f;
		StartGame();
		Assert.Equal("1:30", Find("TrackTime").GetComponent<TextMesh>().text);
		Obstacles._Debug = true;
		Time.timeScale = 1f;
		Wait(5.05f);
		Assert.Equal("0:05", Find("TrackTime").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void LongTitleIsCutAtFiftyCharacters()
	{
		string path = Path.Combine(Path.GetTempPath(), "title-test.wav");
		WriteTone(path, 100);
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		PlayerPrefs.SetString("MusicURL", path);
		PlayerPrefs.SetString("MusicTitle", new string('x', 60));
		StartGame();
		// The temp file is deleted once the scene has loaded, and only the song name is checked
		// after that.
		File.Delete(path);
		Assert.Equal(new string('x', 50) + "...", Equalizer.GetSongName());
	}

	[Fact]
	public void MissingOrBrokenOwnTrackOpensTheInvalidPopUpAndHomeReloadsTheMenu()
	{
		// This part sets no MusicURL, and Home must also reset PlayFromLibrary to 0.
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		StartGame();
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
		Assert.Equal("INVALID TRACK", Equalizer.GetSongName());
		Click("HomeButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayFromLibrary"));

		string path = Path.Combine(Path.GetTempPath(), "broken-test.wav");
		// These 11 bytes are fewer than the 12 that a RIFF/WAVE header takes, so the WAV reader in
		// the WWW stub gives no clip for them.
		File.WriteAllText(path, "not a track");
		PlayerPrefs.SetInt("PlayFromLibrary", 1);
		PlayerPrefs.SetString("MusicURL", path);
		StartGame();
		File.Delete(path);
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
		Click("HomeButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}
}
