/*
 * Runs the difficulty picker. On wake it shows one of four random tips, restores the library-play
 * and song-length button states from PlayerPrefs, and hides the scene's Hider objects. Choosing a
 * difficulty stores it as 0 to 3, sends an analytics event and routes to LoadingItemManager with
 * "playGame"; choosing your own song routes with "loadMusic". FullSong and 90SecSong set one
 * shared flag and keep exactly one of their two buttons disabled. mbCancelled decides at exit
 * whether the hidden objects are shown again.
 */
using UnityEngine;

public class DifficultyMenuItemManager : GUIItemsManager
{
    /// <summary>
    /// Starts true, so leaving without a play choice restores the hidden objects. Play choices set
    /// it false, so OnExitAnimationCompleted leaves them hidden.
    /// </summary>
    private bool mbCancelled = true;
    private GameObject mHider;
    public GUIText _TextObject;
    public GUIItemButton _SelectSongs;
    public GUIItemButton _FullSong;
    public GUIItemButton _90Sec;

	private void Awake ()
	{
        // The int overload of Random.Range excludes its max, so tip is always 1 to 4.
        int tip = Random.Range(1, 5);
        switch (tip)
        {
            case 1:
                this._TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
                break;

            case 2:
                this._TextObject.text =   "Collect Yellow\nAvoid Red";
                break;

            case 3:
                this._TextObject.text = "You can Select\nYour own tracks\nfrom the library";
                break;

            case 4:
                this._TextObject.text = "The Game is\nInfluenced By\nMusic\nChoose Your Track\nWisely";
                break;

            // This repeats tip 1 and cannot be reached with the 1 to 4 range above.
            default:
                this._TextObject.text = "All Points Are\nMultiplied By the\nSelected Difficulty";
                break;
        }
        // A nonzero PlayFromLibrary disables the own-song button; a missing key leaves it enabled.
        if (PlayerPrefs.HasKey("PlayFromLibrary") && (PlayerPrefs.GetInt("PlayFromLibrary") != 0))
        {
            this._SelectSongs.setDisabled(true);
        }
        // A FullSong value of 1 means full-length play. The selected option's button is the
        // disabled one, so the disabled button marks the current choice.
        if (PlayerPrefs.HasKey("FullSong"))
        {
            if (PlayerPrefs.GetInt("FullSong") == 1)
            {
                this._FullSong.setDisabled(true);
                this._90Sec.setDisabled(false);
            }
            else
            {
                this._FullSong.setDisabled(false);
                this._90Sec.setDisabled(true);
            }
        }
        else
        {
            // With no saved choice, full song becomes the default and is written to PlayerPrefs so
            // later reads find it.
            PlayerPrefs.SetInt("FullSong", 1);
            this._FullSong.setDisabled(true);
            this._90Sec.setDisabled(false);
        }
        this.Init();
        this.mHider = GameObject.Find("Hider");
        if (this.mHider != null)
        {
            this.mHider.GetComponent<Hider>().HideObjects(true);
        }
	}

    public override void OnExitAnimationCompleted()
    {
        // Shows the hidden objects again only when the menu was left without choosing to play.
        if ((this.mHider != null) && this.mbCancelled)
        {
            this.mHider.GetComponent<Hider>().HideObjects(false);
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (item.name == "Cancel")
            {
                // Unlike the in-game screens, the click here plays without checking SoundStatus.
                base.audio.PlayOneShot(base.audio.clip);
                this.mbCancelled = true;
                this._screenManager.LoadScreen("MainMenuItemManager");
            }
            else if (item.name == "Easy")
            {
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlayEasy", null);
                this.mbCancelled = false;
                base.audio.PlayOneShot(base.audio.clip);
                // Difficulty values are Easy 0, Medium 1, Hard 2 and Extreme 3.
                PlayerPrefs.SetInt("Difficulty", 0);
                this._screenManager.userdata = "playGame";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "Medium")
            {
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlayMedium", null);
                this.mbCancelled = false;
                base.audio.PlayOneShot(base.audio.clip);
                PlayerPrefs.SetInt("Difficulty", 1);
                this._screenManager.userdata = "playGame";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "Hard")
            {
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlayHard", null);
                this.mbCancelled = false;
                base.audio.PlayOneShot(base.audio.clip);
                PlayerPrefs.SetInt("Difficulty", 2);
                this._screenManager.userdata = "playGame";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "Extreme")
            {
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "PlayExtreme", null);
                this.mbCancelled = false;
                base.audio.PlayOneShot(base.audio.clip);
                PlayerPrefs.SetInt("Difficulty", 3);
                this._screenManager.userdata = "playGame";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "SelectOwnSong")
            {
                this.mbCancelled = false;
                base.audio.PlayOneShot(base.audio.clip);
                // PlayFromLibrary 1 marks library play; the main menu's Play button and the
                // invalid-track popup reset it to 0.
                PlayerPrefs.SetInt("PlayFromLibrary", 1);
                this._screenManager.userdata = "loadMusic";
                this._screenManager.LoadScreen("LoadingItemManager");
            }
            else if (item.name == "FullSong")
            {
                // These two buttons only change the stored flag and the button states, and the
                // screen stays open.
                PlayerPrefs.SetInt("FullSong", 1);
                this._FullSong.setDisabled(true);
                this._90Sec.setDisabled(false);
            }
            else if (item.name == "90SecSong")
            {
                PlayerPrefs.SetInt("FullSong", 0);
                this._FullSong.setDisabled(false);
                this._90Sec.setDisabled(true);
            }
        }
    }
}
