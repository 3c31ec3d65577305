/*
 * Error popup for a track that could not be used. It explains why using the stored MusicDuration
 * and hides the Hider objects. Its home button clears library play and returns to the menu scene
 * or to the difficulty screen.
 */
using UnityEngine;

public class InvalidPopUpItemManager : GUIItemsManager
{
    private GameObject mHider;
    public GUIItemText _Text;

    private void Start()
    {
        this.Init();
        float duration = 0f;
        if (this._Text != null)
        {
            if (PlayerPrefs.HasKey("MusicDuration"))
            {
                duration = PlayerPrefs.GetFloat("MusicDuration");
            }
            // With no MusicDuration key the duration stays 0, so the short-track text shows. For
            // example, 45.5 gives the short-track text and 120 gives the load-failure text.
            if (duration < 90f)
            {
                this._Text.guiText.text = "The Duration of the track\nis less than 90 seconds.\nPlease Select another Track";
            }
            else
            {
                this._Text.guiText.text = "Could not load selected track.\n Please Select another Track";
            }
        }
        this.mHider = GameObject.Find("Hider");
        if (this.mHider != null)
        {
            this.mHider.GetComponent<Hider>().HideObjects(true);
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && (item.name == "HomeButton"))
        {
            base.audio.PlayOneShot(base.audio.clip);
            PlayerPrefs.SetInt("PlayFromLibrary", 0);
            // Any userdata other than "InGame", including null, leads back to the difficulty
            // screen.
            if (this._screenManager.userdata == "InGame")
            {
                Application.LoadLevel("MenuScene");
            }
            else
            {
                this._screenManager.LoadScreen("DifficultyMenuItemManager");
            }
        }
    }
}
