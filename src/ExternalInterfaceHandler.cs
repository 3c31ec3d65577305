using UnityEngine;

public enum eADS_DISPLAY_INTERVAL_TYPE
{
    TimeDelay,
    Counter
}

public enum eEXTERNAL_Build_Type
{
    Free,
    Premium,
    Custom
}

public enum eEXTERNAL_REQ_TYPE
{
    Initialize,
    GetInAppData,
    InAppConsumable,
    InAppNonConsumable,
    Show_Banner_Top_Ads,
    Show_Banner_Bottom_Ads,
    Show_FullScreen_Ads,
    Hide_FullScreen_Ads,
    Hide_Banner_Ads,
    Show_Video_Ads,
    Send_Score,
    Send_Achievement,
    Send_Flurry,
    Show_Score,
    Show_Achievement,
    RateApplication,
    ShowPopup,
    LikeOnFacebook,
    ShareOnTwitter,
    MoreGames,
    ApplicationQuit,
    ShareScreen,
    StartLoadingScreen,
    StopLoadingScreen,
    GoogleAnalyticsScreen,
    GoogleAnalyticsEvent,
    ShareScore,
    sendLiveTileNotify,
}

public enum eEXTERNAL_BackGround_FullAds
{
    Activate,
    Deactivate
}

/// <summary>
/// The scripts' bridge to the phone app around the engine: ads, in-app purchase, analytics,
/// leaderboard, share, rating and quit. One handler serves the whole run.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	/// <summary>
	/// Shape of an answer: the request type and data echoed back, plus the result text.
	/// </summary>
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result);
	public delegate void NativeCall(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData);

	// The phone app's side, joined by the host at start.
	public static NativeCall _NativeSide;

	public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Free;

	private static ExternalInterfaceHandler mInstance;
	private System.Collections.Generic.Dictionary<string, ReceivedCallBack> mCallBacks = new System.Collections.Generic.Dictionary<string, ReceivedCallBack>();

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			// Created on first use and kept across scene loads, so later scenes reach the same
			// handler and its stored callbacks.
			if (mInstance == null)
			{
				GameObject lHandler = new GameObject("ExternalInterfaceHandler");
				DontDestroyOnLoad(lHandler);
				mInstance = lHandler.AddComponent<ExternalInterfaceHandler>();
			}
			return mInstance;
		}
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE type, string data, ReceivedCallBack callBack)
	{
		if (callBack != null)
		{
			// Callbacks are keyed by type and data, so a second request with the same pair
			// replaces the earlier callback. A null callback leaves any earlier one in place.
			mCallBacks[type + "_" + data] = callBack;
		}
		// With no native side joined, the request goes nowhere and its stored callback never
		// fires.
		if (_NativeSide != null)
		{
			_NativeSide(type, data);
		}
	}

	/// <summary>
	/// The native side's answer goes to the callback kept for that request.
	/// </summary>
	public void OnRequestAnswered(eEXTERNAL_REQ_TYPE type, string data, string result)
	{
		ReceivedCallBack lCallBack;
		// An answer reaches a callback only if it carries the same type and data as the request.
		// Unmatched answers are ignored, and a matched callback stays stored after it runs.
		if (mCallBacks.TryGetValue(type + "_" + data, out lCallBack))
		{
			lCallBack(type, data, result);
		}
	}
}
