/*
 * Tests the GUI screens, timed actions, tray and external requests by setting up small scenes or
 * objects, advancing time with Wait or Host.Step, and checking their state. The screen tests load
 * a Probe scene whose ScreenManager holds two ProbeScreen prefabs, then click the prefabs' buttons
 * by name. ProbeScreen records the selections and exit completions it is told of, so the tests can
 * compare them with what should have happened.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A small screen made from the GUI classes, recording what it is told.
/// </summary>
public class ProbeScreen : GUIItemsManager
{
	/// <summary>
	/// Holds the names passed to OnSelectedEvent, in the order they arrive; a dropped click leaves
	/// no entry.
	/// </summary>
	public List<string> Picked = new List<string>();
	public int Exits;

	void Start()
	{
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		Picked.Add(item.name);
	}

	public override void OnExitAnimationCompleted()
	{
		Exits++;
	}
}

public class FrameworkTests : GameTest
{
	/// <summary>
	/// Builds, through Host.Prefab, a screen named name that carries a ProbeScreen and two child
	/// buttons, Go and Off, each with a BoxCollider and a GUIItemButton.
	/// </summary>
	static GameObject ProbePrefab(string name)
	{
		return Host.Prefab(() =>
		{
			GameObject screen = new GameObject(name);
			screen.AddComponent<ProbeScreen>();
			foreach (string button in new string[] { "Go", "Off" })
			{
				GameObject item = new GameObject(button);
				item.transform.parent = screen.transform;
				// Go sits at x = -2 and Off at x = 2, so with default unit boxes they span
				// -2.5..-1.5 and 1.5..2.5 and never overlap.
				item.transform.localPosition = new Vector3(button == "Go" ? -2f : 2f, 0f, 0f);
				item.AddComponent<BoxCollider>();
				item.AddComponent<GUIItemButton>();
			}
			return screen;
		});
	}

	/// <summary>
	/// ProbeA comes first in _ScreenPrefabs, and the tests expect it to be on screen after the two
	/// steps below.
	/// </summary>
	ScreenManager StartProbe()
	{
		Host.Register("Probe", () =>
		{
			GameObject camera = new GameObject("GUICamera");
			camera.transform.position = new Vector3(0f, 0f, -10f);
			ScreenManager manager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
			manager._GUICamera = camera.AddComponent<Camera>();
			manager._ScreenPrefabs = new GameObject[] { ProbePrefab("ProbeA"), ProbePrefab("ProbeB") };
		});
		Host.LoadScene("Probe");
		Host.Step();
		Host.Step();
		return Find("ScreenManager").GetComponent<ScreenManager>();
	}

	[Fact]
	public void ScreenTakesClicksOnceSettledAndNotFromDisabledButtons()
	{
		StartProbe();
		ProbeScreen screen = Find("ProbeA").GetComponent<ProbeScreen>();
		// This click comes before the screen is Settled and must be dropped.
		Commands.Click("Go");
		Assert.Empty(screen.Picked);
		Wait(0.5f);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, screen.meState);
		Find("Off").GetComponent<GUIItemButton>().setDisabled(true);
		Commands.Click("Off");
		Commands.Click("Go");
		Assert.Equal(new string[] { "Go" }, screen.Picked);
	}

	[Fact]
	public void ScreenSettlesAndTakesAClickWhileTimeIsFrozen()
	{
		StartProbe();
		// With scaled time frozen, the screen must still enter, settle and take a click within the
		// next second.
		Time.timeScale = 0f;
		Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("ProbeB");
		Wait(1f);
		ProbeScreen screen = Find("ProbeB").GetComponent<ProbeScreen>();
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, screen.meState);
		Commands.Click("Go");
		Assert.Equal(new string[] { "Go" }, screen.Picked);
	}

	[Fact]
	public void LoadScreenExitsTheOldScreenOnceAndEntersAFreshCopy()
	{
		ScreenManager manager = StartProbe();
		Wait(0.5f);
		ProbeScreen first = Find("ProbeA").GetComponent<ProbeScreen>();
		manager.LoadScreen("ProbeB");
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Exiting, first.meState);
		Wait(1f);
		Assert.Equal(1, first.Exits);
		Assert.True(first == null);
		ProbeScreen second = Find("ProbeB").GetComponent<ProbeScreen>();
		// Reloading the screen that is already shown still exits it once and enters a new copy.
		manager.LoadScreen("ProbeB");
		Wait(1f);
		Assert.Equal(1, second.Exits);
		ProbeScreen third = Find("ProbeB").GetComponent<ProbeScreen>();
		Assert.NotSame(second, third);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, third.meState);
	}

	/// <summary>
	/// Each part starts when the previous one ends: a 0.5 s move to y = 10, then a 0.5 s turn to
	/// 90, then the callback. At 0.24 s y is near 4.8 and the turn has not started. At 0.74 s y is
	/// 10 and the turn is near 43 degrees. At 1.04 s the callback has run and sees 90.
	/// </summary>
	[Fact]
	public void SequenceRunsItsPartsInOrderAndCallsBackLast()
	{
		GameObject go = new GameObject("Mover");
		List<string> calls = new List<string>();
		CMoveTo move = go.AddComponent<CMoveTo>();
		move.actionWith(go, new Vector3(0f, 10f, 0f), 0.5f);
		CRotateFromTo turn = go.AddComponent<CRotateFromTo>();
		turn.actionWith(go, Vector3.zero, new Vector3(0f, 90f, 0f), 0.5f);
		CCallFunc call = go.AddComponent<CCallFunc>();
		call.actionWithCallBack(() => calls.Add("done at " + go.transform.localEulerAngles.y));
		CSequence sequence = go.AddComponent<CSequence>();
		sequence.actionWithActions(new CAction[] { move, turn, call });
		sequence.runAction();
		Wait(0.24f);
		Assert.InRange(go.transform.position.y, 4f, 6f);
		Assert.Equal(0f, go.transform.localEulerAngles.y);
		Wait(0.5f);
		Assert.Equal(10f, go.transform.position.y);
		Assert.InRange(go.transform.localEulerAngles.y, 30f, 60f);
		Assert.Empty(calls);
		Wait(0.3f);
		Assert.Equal(new string[] { "done at 90" }, calls);
		Assert.Equal(ActionState.ActionComplete, sequence.meActionState);
	}

	/// <summary>
	/// The move (0.2 s) and the fade (1 s) run side by side, and the spawn ends with the longer
	/// one. At 0.5 s x is 1 and alpha is about 0.5, while the callback is still waiting; by 1.1 s
	/// alpha is 0 and the callback has run.
	/// </summary>
	[Fact]
	public void SpawnFinishesWhenItsLongestPartHas()
	{
		GameObject go = new GameObject("Fader");
		Material material = new Material();
		bool done = false;
		CMoveTo move = go.AddComponent<CMoveTo>();
		move.actionWith(go, new Vector3(1f, 0f, 0f), 0.2f);
		CChangeColorMat fade = go.AddComponent<CChangeColorMat>();
		fade.actionWith(material, new Color(1f, 1f, 1f, 0f), 1f);
		CSpawnAction spawn = go.AddComponent<CSpawnAction>();
		spawn.actionWithActions(new CAction[] { move, fade });
		CCallFunc call = go.AddComponent<CCallFunc>();
		call.actionWithCallBack(() => done = true);
		go.AddComponent<CSequence>().actionWithActions(new CAction[] { spawn, call });
		go.GetComponent<CSequence>().runAction();
		Wait(0.5f);
		Assert.Equal(1f, go.transform.position.x);
		Assert.Equal(0.5f, material.color.a, 1);
		Assert.False(done);
		Wait(0.6f);
		Assert.Equal(0f, material.color.a);
		Assert.True(done);
	}

	/// <summary>
	/// The slot is 72 degrees. From 100 the tray is 28 from 72 and 44 from 144, so it settles on
	/// 72; from 110 it is 38 from 72 and 34 from 144, so it settles on 144.
	/// </summary>
	[Theory]
	[InlineData(100f, 72f)]
	[InlineData(110f, 144f)]
	public void TraySettlesOnTheNearestMultipleOfItsSlot(float from, float to)
	{
		PlayerPrefs.SetInt("FinishedFirstLaunch", 1);
		GameObject camera = new GameObject("GUICamera");
		GameObject tray = new GameObject("Tray");
		tray.transform.localEulerAngles = new Vector3(0f, from, 0f);
		tray.AddComponent<TrayMenu>()._ReleativeCam = camera.AddComponent<Camera>();
		Wait(3f);
		Assert.Equal(to, tray.transform.localEulerAngles.y, 3);
		Assert.Null(Find("TrayAnimation"));
	}

	/// <summary>
	/// Both callbacks are expected to receive false once as their requests are sent, and the answer
	/// for request "2" then reaches only the second. A request with no callback takes its answer
	/// without adding an entry or throwing.
	/// </summary>
	[Fact]
	public void EachAnswerReachesTheCallbackOfItsOwnRequest()
	{
		PhonePlatform.Join();
		List<string> answers = new List<string>();
		ExternalInterfaceHandler handler = ExternalInterfaceHandler.Instance;
		handler.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", (type, data, result) => answers.Add("one " + result));
		handler.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", (type, data, result) => answers.Add("two " + result));
		Assert.Equal(new string[] { "one false", "two false" }, answers);
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", "true");
		Assert.Equal("two true", answers[2]);
		handler.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, "", null);
		PhonePlatform.Answer(eEXTERNAL_REQ_TYPE.Show_Score, "", "done");
		Assert.Equal(3, answers.Count);
		AssertPrinted("platform: Show_Score");
	}
}
