/*
 * Builds a fresh folder holding a 120-second tone, a 30-second tone and a text file, and points
 * MUSIC_DIR at it for the file browser. The tests then check what picking each file stores and
 * where it leads: a valid track into the game under its title, and the others to the invalid
 * pop-up. Dispose clears the variable and deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OwnTrackTests : GameTest, IDisposable
{
	/// <summary>
	/// Each instance gets its own folder name, and xUnit builds a new instance for every test.
	/// </summary>
	readonly string mFolder = Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid().ToString("N"));

	public OwnTrackTests()
	{
		Directory.CreateDirectory(mFolder);
		WriteTone(Path.Combine(mFolder, "Long Tone.wav"), 120);
		WriteTone(Path.Combine(mFolder, "short.wav"), 30);
		File.WriteAllText(Path.Combine(mFolder, "notes.txt"), "not a track");
		// The variable is set only after every file exists.
		Environment.SetEnvironmentVariable("MUSIC_DIR", mFolder);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("MUSIC_DIR", null);
		Directory.Delete(mFolder, true);
	}

	[Fact]
	public void ChosenTrackPlaysInTheGameUnderItsTitle()
	{
		StartMenu();
		Click("SelectTrack");
		Assert.NotNull(Screen<FileBrowser>());
		Assert.Equal("short.wav", Find("short.wav").guiText.text);
		Click("Long Tone.wav");
		// The stored title is the file name without its extension.
		Assert.Equal(Path.Combine(mFolder, "Long Tone.wav"), PlayerPrefs.GetString("MusicURL"));
		Assert.Equal("Long Tone", PlayerPrefs.GetString("MusicTitle"));
		// The duration of 120 follows from 120 × 8000 samples at 8000 per second.
		Assert.Equal(120f, PlayerPrefs.GetFloat("MusicDuration"), 2);
		Wait(2f);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Equalizer equalizer = Find("Equalizer").GetComponent<Equalizer>();
		Assert.Equal("Long Tone", equalizer.GetSongName());
		Assert.True(equalizer.audio.isPlaying);
		Assert.Equal(120f, equalizer.audio.clip.length, 2);
	}

	[Fact]
	public void ShortTrackOpensTheInvalidPopUpWhoseHomeClearsTheChoice()
	{
		StartMenu();
		Click("PlayButton");
		Click("SelectOwnSong");
		// Choosing own song from the pop-up sets the library flag to 1, and Home clears it back to
		// 0.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayFromLibrary"));
		Click("short.wav");
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
		// The 30-second track falls under the 90-second minimum.
		Assert.Contains("less than 90 seconds", Find("Message").guiText.text);
		Click("HomeButton");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayFromLibrary"));
		Assert.NotNull(Screen<DifficultyMenuItemManager>());
	}

	[Fact]
	public void FileThatIsNotATrackCountsAsNoSecondsAndCancelReturns()
	{
		StartMenu();
		Click("SelectTrack");
		Click("notes.txt");
		// A file that cannot be read as audio stores a duration of 0, which also fails the
		// 90-second minimum.
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicDuration"));
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
		Click("HomeButton");
		Click("SelectOwnSong");
		Click("Cancel");
		Assert.NotNull(Screen<DifficultyMenuItemManager>());
	}
}
