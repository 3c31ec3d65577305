/*
 * Transitional loading screen that hides the Hider objects. When its entry animation ends, it acts
 * on the screen manager's userdata: it loads GameScene, MenuScene, StoreScene or ScoreScene, or
 * switches to the FileBrowser screen.
 */
using UnityEngine;

public class LoadingItemManager : GUIItemsManager
{
    private GameObject mHider;

    private void Start()
    {
        this.Init();
        this.mHider = GameObject.Find("Hider");
        if (this.mHider != null)
        {
            this.mHider.GetComponent<Hider>().HideObjects(true);
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        // Unmatched or null userdata does nothing and leaves this screen up. Home and replay can
        // come from the pause popup, which sets timeScale to 0, so those paths reset it to 1;
        // "playGame" does not.
        if (this._screenManager.userdata == "playGame")
        {
            Application.LoadLevel("GameScene");
        }
        else if (this._screenManager.userdata == "loadHome")
        {
            Time.timeScale = 1f;
            Application.LoadLevel("MenuScene");
        }
        else if (this._screenManager.userdata == "loadStore")
        {
            Time.timeScale = 1f;
            Application.LoadLevel("StoreScene");
        }
        else if (this._screenManager.userdata == "loadScore")
        {
            Application.LoadLevel("ScoreScene");
        }
        else if (this._screenManager.userdata == "rePlay")
        {
            Time.timeScale = 1f;
            Application.LoadLevel("GameScene");
        }
        else if (this._screenManager.userdata == "loadMusic")
        {
            this._screenManager.LoadScreen("FileBrowser");
        }
    }

    public override void OnExitAnimationCompleted()
    {
    }
}
