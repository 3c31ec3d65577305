/*
 * Fills a high-score list from PlayerPrefs keys numbered from 1. It then handles going back to
 * MenuScene and showing the external score board.
 */
using UnityEngine;

public class ScoreMenuItemManager : GUIItemsManager
{
    private bool respondToInput = true;
    public GUIText[] _TrackNames;
    public GUIText[] _TrackScore;

    private void Start()
    {
        this.Init();
        // Lines longer than 30 characters, counting the "1. " prefix, are cut to 30 and get "...".
        // A 40-character line therefore shows as 33 characters.
        int maxLength = 30;
        // _TrackScore must be at least as long as _TrackNames. Scores of 0 or less, including
        // missing keys, show as blank.
        for (int i = 0; i < this._TrackNames.Length; i++)
        {
            string line = PlayerPrefs.GetString("HighScoreTrack_" + (i + 1));
            line = (string.Empty + (i + 1) + ". ") + line;
            int trackScore = PlayerPrefs.GetInt("HighScoreValue_" + (i + 1));
            if (line.Length > maxLength)
            {
                line = line.Substring(0, maxLength) + "...";
            }
            this._TrackNames[i].text = line;
            if (trackScore > 0)
            {
                this._TrackScore[i].text = string.Empty + trackScore;
            }
            else
            {
                this._TrackScore[i].text = string.Empty;
            }
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && this.respondToInput)
        {
            if (item.name == "BackButton")
            {
                Application.LoadLevel("MenuScene");
            }
            else if (item.name == "GameCenter")
            {
                (ExternalInterfaceHandler.Instance as ExternalInterfaceHandler).SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, null);
            }
        }
    }
}
