// Stand-in for the phone platform's side of ExternalInterfaceHandler (ads, in-app purchase, analytics,
// leaderboard, share, rating, quit). No part of the game: it prints each request, answers every
// purchase unpaid, and quits on ApplicationQuit.
using UnityEngine;

public static class PhonePlatform
{
	public static void Join()
	{
		ExternalInterfaceHandler._NativeSide = OnRequest;
	}

	static void OnRequest(eEXTERNAL_REQ_TYPE type, string data)
	{
		Host.Print(("platform: " + type + " " + data).TrimEnd());
		if (type == eEXTERNAL_REQ_TYPE.InAppConsumable || type == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
			Answer(type, data, "false");
		else if (type == eEXTERNAL_REQ_TYPE.ApplicationQuit)
			Application.Quit();
	}

	/// <summary>
	/// Answers a request as the store would; only a test calls it with anything but "false".
	/// </summary>
	public static void Answer(eEXTERNAL_REQ_TYPE type, string data, string result)
	{
		ExternalInterfaceHandler.Instance.OnRequestAnswered(type, data, result);
	}
}
