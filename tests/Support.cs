using System;
using System.Collections.Generic;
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

	protected static Texture TextureOf(string name)
	{
		return Find(name).renderer.material.mainTexture;
	}
}
