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
