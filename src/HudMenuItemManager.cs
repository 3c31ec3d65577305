/*
 * In-game HUD that pauses play from either the pause button or the device back button. Both paths
 * open PausePopUpItemManager, pause the Equalizer and stop game time, but only once the HUD has
 * settled.
 */
using UnityEngine;

public class HudMenuItemManager : GUIItemsManager
{
    private void Start()
    {
        this.Init();
    }

    public override void OnBackButtonEvent()
    {
        this.onPause();
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && (item.name == "PauseButton"))
        {
            if (PlayerPrefs.GetInt("SoundStatus") == 0)
            {
                base.audio.PlayOneShot(base.audio.clip);
            }
            this._screenManager.LoadScreen("PausePopUpItemManager");
            GameObject.Find("Equalizer").GetComponent<Equalizer>().PauseGame(true);
            // timeScale 0 stops time-scaled updates; the pause popup sets it back to 1 when play
            // resumes.
            Time.timeScale = 0f;
        }
    }

    private void onPause()
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (PlayerPrefs.GetInt("SoundStatus") == 0)
            {
                base.audio.PlayOneShot(base.audio.clip);
            }
            this._screenManager.LoadScreen("PausePopUpItemManager");
            GameObject.Find("Equalizer").GetComponent<Equalizer>().PauseGame(true);
            Time.timeScale = 0f;
        }
    }
}
