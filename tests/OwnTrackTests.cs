using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OwnTrackTests : GameTest, IDisposable
{
	readonly string mFolder = Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid().ToString("N"));

	public OwnTrackTests()
	{
		Directory.CreateDirectory(mFolder);
		WriteTone(Path.Combine(mFolder, "Long Tone.wav"), 120);
		WriteTone(Path.Combine(mFolder, "short.wav"), 30);
		File.WriteAllText(Path.Combine(mFolder, "notes.txt"), "not a track");
		Environment.SetEnvironmentVariable("MUSIC_DIR", mFolder);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("MUSIC_DIR", null);
		Directory.Delete(mFolder, true);
	}

	/// <summary>
	/// A 16-bit mono PCM WAV of a 440 Hz tone.
	/// </summary>
	static void WriteTone(string path, int seconds)
	{
		const int rate = 8000;
		using (BinaryWriter w = new BinaryWriter(File.Create(path)))
		{
			int bytes = seconds * rate * 2;
			w.Write("RIFF".ToCharArray()); w.Write(36 + bytes); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(bytes);
			for (int i = 0; i < seconds * rate; i++)
				w.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / rate)));
		}
	}

	[Fact]
	public void ChosenTrackPlaysInTheGameUnderItsTitle()
	{
		StartMenu();
		Click("SelectTrack");
		Assert.NotNull(Screen<FileBrowser>());
		Assert.Equal("short.wav", Find("short.wav").guiText.text);
		Click("Long Tone.wav");
		Assert.Equal(Path.Combine(mFolder, "Long Tone.wav"), PlayerPrefs.GetString("MusicURL"));
		Assert.Equal("Long Tone", PlayerPrefs.GetString("MusicTitle"));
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
		Assert.Equal(1, PlayerPrefs.GetInt("PlayFromLibrary"));
		Click("short.wav");
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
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
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicDuration"));
		Assert.NotNull(Screen<InvalidPopUpItemManager>());
		Click("HomeButton");
		Click("SelectOwnSong");
		Click("Cancel");
		Assert.NotNull(Screen<DifficultyMenuItemManager>());
	}
}
