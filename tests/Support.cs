using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh as the example does, with empty PlayerPrefs, and keeps every
/// printed line.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> Lines = new List<string>();

	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Host.Output = Lines.Add;
		UnityEngine.Random.seed = 7;
	}

	protected void StartMenu()
	{
		Commands.Start();
		Wait(1f);
	}

	protected void LoadScene(string name)
	{
		Scenes.Register();
		PhonePlatform.Join();
		Host.LoadScene(name);
		Wait(1f);
	}

	protected static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	/// <summary>
	/// Clicks and lets the screens settle.
	/// </summary>
	protected static void Click(string name)
	{
		Commands.Click(name);
		Wait(1f);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Screen<T>() where T : GUIItemsManager
	{
		foreach (T screen in UnityEngine.Object.FindObjectsOfType(typeof(T)))
			if (screen.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
				return screen;
		return null;
	}

	protected void AssertPrinted(string line)
	{
		Assert.Contains(line, Lines);
	}

	/// <summary>
	/// A 16-bit mono PCM WAV of a 440 Hz tone.
	/// </summary>
	protected static void WriteTone(string path, int seconds)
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

	protected static Texture TextureOf(string name)
	{
		return Find(name).renderer.material.mainTexture;
	}
}
