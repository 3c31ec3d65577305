/*
 * Shows the end-of-game result popup. It reads the score from the scene's ScoreManager and the
 * track title from the Equalizer's TextMesh, picks a review line by score band, and fills three
 * GUIText fields. Start does this once and also counts games played in PlayerPrefs, asking for an
 * app rating on some games. OnEntryAnimationCompleted fills the fields again, saves the score for
 * the track and requests a full-screen ad. Buttons route through the screen manager's userdata to
 * LoadingItemManager, or send the score as an external share request.
 */
using UnityEngine;

public class CompletePopUpItemManager : GUIItemsManager
{
    /// <summary>
    /// Copied once in Start; the share button sends this value, so any later change to the
    /// ScoreManager score is not shared.
    /// </summary>
    private int score;
    private int miNumberofGamesPlayed;
    public GUIText _ReviewText;
    public GUIText _ScoreValue;
    public GUIText _SongName;

    private void Start()
    {
        this.Init();
        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
        this.score = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;
        // Bands are checked from the top: above 20000, above 10000, above 5000, above 1000, above
        // 0, then anything else. For example 7500 gives "That was Good", and 0 or a negative score
        // falls to the last branch. The starting value is the same text as the first band.
        string review = "Magnificent. You Scored";
        if (this.score > 20000)
        {
            review = "Magnificent. You Scored";
        }
        else if ((this.score > 10000) && (this.score <= 20000))
        {
            review = "That was Amazing!!! You Scored";
        }
        else if ((this.score > 5000) && (this.score <= 10000))
        {
            review = "That was Good. You Scored";
        }
        else if ((this.score > 1000) && (this.score <= 5000))
        {
            review = "Almost There Try Again. You Scored";
        }
        else if ((this.score > 0) && (this.score <= 1000))
        {
            review = "Can Do Better Than That. You Scored";
        }
        else
        {
            review = "Wanna Try Again. You Scored";
        }
        this._ReviewText.text = review;
        this._ScoreValue.text = string.Empty + this.score;
        this._SongName.text = GameObject.Find("Equalizer").GetComponent<Equalizer>()._TextObject.GetComponent<TextMesh>().text;
        // GetInt returns 0 for a missing key, so the very first game counts as a multiple of ten.
        // The check uses the count from before this game is added, so the rating request fires on
        // games 1, 11, 21 and so on.
        this.miNumberofGamesPlayed = PlayerPrefs.GetInt("NumberOfGamesPlayed");
        if ((this.miNumberofGamesPlayed % 10) == 0)
        {
            (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
        }
        this.miNumberofGamesPlayed++;
        PlayerPrefs.SetInt("NumberOfGamesPlayed", this.miNumberofGamesPlayed);
        // Custom builds hide the share button entirely.
        if ((ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).BuildType == eEXTERNAL_Build_Type.Custom)
        {
            base.transform.FindChild("ShareButton").gameObject.SetActive(false);
        }
    }

    public override void OnBackButtonEvent()
    {
        // userdata tells LoadingItemManager which scene to load once its entry animation finishes.
        this._screenManager.userdata = "loadHome";
        this._screenManager.LoadScreen("LoadingItemManager");
    }

    public override void OnEntryAnimationCompleted()
    {
        // Reads the ScoreManager again instead of using the cached field, with the same bands as
        // Start.
        int currentScore = GameObject.Find("ScoreManager").GetComponent<ScoreManager>()._Score;
        string review = "Magnificent. You Scored";
        if (currentScore > 20000)
        {
            review = "Magnificent. You Scored";
        }
        else if ((currentScore > 10000) && (currentScore <= 20000))
        {
            review = "That was Amazing!!! You Scored";
        }
        else if ((currentScore > 5000) && (currentScore <= 10000))
        {
            review = "That was Good. You Scored";
        }
        else if ((currentScore > 1000) && (currentScore <= 5000))
        {
            review = "Almost There Try Again. You Scored";
        }
        else if ((currentScore > 0) && (currentScore <= 1000))
        {
            review = "Can Do Better Than That. You Scored";
        }
        else
        {
            review = "Wanna Try Again. You Scored";
        }
        this._ReviewText.text = review;
        this._ScoreValue.text = string.Empty + currentScore;
        this._SongName.text = GameObject.Find("Equalizer").GetComponent<Equalizer>()._TextObject.GetComponent<TextMesh>().text;

        // The score is saved for the track here, after the entry animation, not in Start.
        GameObject.Find("ScoreManager").GetComponent<ScoreManager>().saveScoreForTrack();

        (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // Taps are ignored until the manager has settled, so presses during entry or exit
        // animations do nothing.
        if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (item.name == "HomeButton")
            {
                // A SoundStatus of 0 means sound is on; a missing key also reads as 0.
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
            // Share sends the score cached in Start as the request data.
            if (item.name == "ShareButton")
            {
                if (PlayerPrefs.GetInt("SoundStatus") == 0)
                {
                    base.audio.PlayOneShot(base.audio.clip);
                }
                print("Share");
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.ShareScore, this.score.ToString() + string.Empty, null);
            }
        }
    }
}
