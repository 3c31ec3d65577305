/*
 * Drives the main menu. Awake initializes the external interface. Start restores the remove-ads
 * button, requests a banner ad and an analytics event, applies the sound setting, and half a
 * second later adjusts buttons by build type. Settled taps, while respondToInput is true, play the
 * click, switch screens, toggle sound, start play through LoadingItemManager, show scores or start
 * the remove-ads purchase. The purchase result comes back to onPurchaseCarComplete, which records
 * bought or restored items in PlayerPrefs.
 */
using UnityEngine;

public class MainMenuItemManager : GUIItemsManager
{
    private bool respondToInput = true;
    public bool hideAds = true;
    public GUIItemButton _RemoveAds;

    private void Awake()
    {
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
    }

    /// <summary>
    /// Called through Invoke from Start after 0.5 seconds. Free builds keep every button; Premium
    /// disables remove-ads; Custom also hides the leaderboard button.
    /// </summary>
    private void CallAdsButtonAfterDelay()
    {
        eEXTERNAL_Build_Type buildType = (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).BuildType;
        if (buildType != eEXTERNAL_Build_Type.Free)
        {
            if (buildType == eEXTERNAL_Build_Type.Custom)
            {
                this._RemoveAds.setDisabled(true);
                base.transform.FindChild("LeaderBoardBtn").gameObject.SetActive(false);
            }
            else if (buildType == eEXTERNAL_Build_Type.Premium)
            {
                this._RemoveAds.setDisabled(true);
            }
        }
    }

    /// <summary>
    /// SoundStatus 0, which is also the value for a missing key, unmutes and restarts the camera's
    /// music and unmutes this menu's click audio. A value of 1 mutes both, and any other value
    /// changes nothing.
    /// </summary>
    public void CheckSoundStatus()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            Camera.main.audio.mute = false;
            Camera.main.audio.Play();
            base.audio.mute = false;
        }
        else if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            Camera.main.audio.mute = true;
            base.audio.mute = true;
        }
    }

    public override void OnBackButtonEvent()
    {
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && this.respondToInput)
        {
            if (item.name == "Help")
            {
                base.audio.PlayOneShot(base.audio.clip);
                this._screenManager.LoadScreen("HelpMenuItemManager");
            }
            else if (item.name == "BackToHomeButton")
            {
                base.audio.PlayOneShot(base.audio.clip);
                this._screenManager.LoadScreen("MainMenuItemManager");
            }
            else if (item.name == "BackButton")
            {
                base.audio.PlayOneShot(base.audio.clip);
                Application.LoadLevel("MenuScene");
            }
            else if (item.name == "RemoveAds")
            {
                base.audio.PlayOneShot(base.audio.clip);
                this.OnPurchase();
            }
            else if (item.name == "SoundOn")
            {
                // The camera is muted or unmuted directly here, then CheckSoundStatus applies the
                // saved value again, which also restarts the music for SoundOn.
                print("On");
                Camera.main.audio.mute = false;
                PlayerPrefs.SetInt("SoundStatus", 0);
                this.CheckSoundStatus();
            }
            else if (item.name == "SoundOff")
            {
                print("Off");
                Camera.main.audio.mute = true;
                PlayerPrefs.SetInt("SoundStatus", 1);
                this.CheckSoundStatus();
            }
            else
            {
                // Play clears PlayFromLibrary, then routes through LoadingItemManager with
                // "playGame", which loads GameScene.
                if (item.name == "PlayBtn")
                {
                    UnityEngine.Debug.Log("Play");
                    this.CheckSoundStatus();
                    base.audio.PlayOneShot(base.audio.clip);
                    PlayerPrefs.SetInt("PlayFromLibrary", 0);
                    this._screenManager.userdata = "playGame";
                    this._screenManager.LoadScreen("LoadingItemManager");
                    return;
                }
                if (item.name == "LeaderBoardBtn")
                {
                    UnityEngine.Debug.Log("LeaderBoard");
                    this.CheckSoundStatus();
                    base.audio.PlayOneShot(base.audio.clip);
                    (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
                }
            }
        }
    }

    /// <summary>
    /// Callback for the purchase request. A result of "true" records remove-ads. A result starting
    /// with "Restore" is split on '_', and each later part is an item code: '1' is remove ads, '2'
    /// is BoughtCar1 and '3' is ThemePurchased. For example, "Restore_1_3" sets RemovedAds and
    /// ThemePurchased. Any other result is ignored.
    /// </summary>
    private void onPurchaseCarComplete(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
    {
        if (result == "true")
        {
            (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "RemoveAdsPurchase", null);
            PlayerPrefs.SetInt("RemovedAds", 1);
            // HasKey is true right after SetInt, so this check only guards against a missing
            // button.
            if (PlayerPrefs.HasKey("RemovedAds") && (this._RemoveAds != null))
            {
                this._RemoveAds.setDisabled(true);
            }
        }
        else if (result.StartsWith("Restore"))
        {
            (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "RemoveAdsPurchaseRestore", null);
            bool flag = false;
            string[] strArray = result.Split(new char[] { '_' });
            // Index 0 is the "Restore" prefix itself, so parsing starts at 1; unknown codes are
            // skipped.
            for (int i = 1; i < strArray.Length; i++)
            {
                if (strArray[i] == "1")
                {
                    flag = true;
                }
                else if (strArray[i] == "2")
                {
                    PlayerPrefs.SetInt("BoughtCar1", 1);
                }
                else if (strArray[i] == "3")
                {
                    PlayerPrefs.SetInt("ThemePurchased", 1);
                }
            }
            if (flag)
            {
                PlayerPrefs.SetInt("RemovedAds", 1);
                if (PlayerPrefs.HasKey("RemovedAds") && (this._RemoveAds != null))
                {
                    this._RemoveAds.setDisabled(true);
                }
            }
        }
    }

    private void OnPurchase()
    {
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", new ExternalInterfaceHandler.ReceivedCallBack(this.onPurchaseCarComplete));
    }

    private void Start()
    {
        this.Init();
        // A missing RemovedAds key reads as 0, which leaves the button enabled.
        if (PlayerPrefs.GetInt("RemovedAds") == 1)
        {
            this._RemoveAds.setDisabled(true);
        }
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "CameToMainMenu", null);
        this.CheckSoundStatus();
        base.Invoke("CallAdsButtonAfterDelay", 0.5f);
    }
}
