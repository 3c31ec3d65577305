// The start: does the Unity host's part. It registers the scenes, joins the platform stand-in, loads
// MenuScene and runs frames, taking one command a line from standard input.
using System;
using UnityEngine;

public static class Commands
{
	public static void Start()
	{
		Scenes.Register();
		PhonePlatform.Join();
		Host.LoadScene("MenuScene");
		Host.Run(1f);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A name may hold spaces, as a file of the music folder does.
		switch (words[0])
		{
			case "click": Click(string.Join(" ", words[1..])); break;
			case "drag": Drag(string.Join(" ", words[1..^2]), float.Parse(words[^2]), float.Parse(words[^1])); break;
			case "key": Hold(words[1], 0f); break;
			case "hold": Hold(words[1], float.Parse(words[2])); break;
			case "tilt": Host.Tilt(float.Parse(words[1])); break;
			case "wait": Host.Run(float.Parse(words[1])); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			default: Host.Print("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// Presses and releases the mouse over the active object of that name, one frame each.
	/// </summary>
	public static void Click(string name)
	{
		Drag(name, 0f, 0f);
	}

	public static void Drag(string name, float dx, float dy)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Host.Print("no active object " + name);
			return;
		}
		Vector3 at = ScreenPointOf(target);
		Host.MoveMouse(at);
		Host.PressMouse(true);
		Host.Step();
		const int steps = 5;
		for (int i = 1; (dx != 0f || dy != 0f) && i <= steps; i++)
		{
			Host.MoveMouse(at + new Vector3(dx, dy, 0f) * ((float)i / steps));
			Host.Step();
		}
		Host.PressMouse(false);
		Host.Step();
	}

	public static void Hold(string key, float seconds)
	{
		Host.PressKey(key, true);
		Host.Step();
		Host.Run(seconds);
		Host.PressKey(key, false);
	}

	/// <summary>
	/// The scene, the screen on show and every active text with its object's name.
	/// </summary>
	public static void Show()
	{
		Host.Print("scene " + Application.loadedLevelName);
		foreach (GUIItemsManager screen in UnityEngine.Object.FindObjectsOfType(typeof(GUIItemsManager)))
			if (screen.meState != eGUI_ITEMS_MANAGER_STATE.Exiting && screen.meState != eGUI_ITEMS_MANAGER_STATE.ExitComplete)
				Host.Print("screen " + screen.name);
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			Host.Print("text " + text.name + ": " + text.text.Replace("\n", " / "));
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			Host.Print("text " + text.name + ": " + text.text.Replace("\n", " / "));
	}

	static Vector3 ScreenPointOf(GameObject target)
	{
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			Vector3 view = camera.WorldToViewportPoint(target.transform.position);
			if (view.x >= 0f && view.x <= 1f && view.y >= 0f && view.y <= 1f && view.z > 0f)
				return new Vector3(view.x * Screen.width, view.y * Screen.height, 0f);
		}
		return Vector3.zero;
	}
}

public static class Program
{
	public static void Main()
	{
		Commands.Start();
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
			Commands.Run(line);
		PlayerPrefs.Save();
	}
}
