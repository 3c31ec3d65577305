/*
 * Pause popup shown over a running game; on start it requests a banner and a full-screen ad. Back
 * or Play returns to the HUD, resumes the Equalizer and sets timeScale back to 1. Home and Retry
 * route to LoadingItemManager with "loadHome" or "rePlay", and that screen resets time. Shield
 * calls the camera's PlayerPower button handler while the game is paused.
 */
using UnityEngine;

public class PausePopUpItemManager : GUIItemsManager
{
    private void Start()
    {
        this.Init();
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
    }

    public override void OnBackButtonEvent()
    {
        // The screen switch, Equalizer resume and timeScale reset belong together; without the
        // reset, time-scaled updates would stay stopped after the popup closes.
        this._screenManager.LoadScreen("HudMenuItemManager");
        GameObject.Find("Equalizer").GetComponent<Equalizer>().PauseGame(false);
        Time.timeScale = 1f;
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            // Mirrors the HUD's pause handler and reloads this popup if a PauseButton is present
            // on it.
            if (item.name == "PauseButton")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                this._screenManager.LoadScreen("PausePopUpItemManager");
                GameObject.Find("Equalizer").GetComponent<Equalizer>().PauseGame(true);
                Time.timeScale = 0f;
            }
            else if (item.name == "PlayButton")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                this._screenManager.LoadScreen("HudMenuItemManager");
                GameObject.Find("Equalizer").GetComponent<Equalizer>().PauseGame(false);
                Time.timeScale = 1f;
            }
            // This is a separate if chain from the one above; the names differ, so at most one
            // branch acts per tap.
            if (item.name == "HomeButton")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                this._screenManager.userdata = "loadHome";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "RetryButton")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                this._screenManager.userdata = "rePlay";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "Shield")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                Camera.main.GetComponent<PlayerPower>().onPowerButton();
            }
        }
    }
}
