/*
 * Help screen that partly hides the Hider objects on start and shows them again after its exit
 * animation. It returns to MenuScene on the back button, or on BackToHomeButton once settled.
 */
using UnityEngine;

public class HelpMenuItemManager : GUIItemsManager
{
    private GameObject mHider;

    private void Start()
    {
        this.Init();
        this.mHider = GameObject.Find("Hider");
        if (this.mHider != null)
        {
            this.mHider.GetComponent<Hider>().HidePartialObjects(true);
        }
    }

    public override void OnBackButtonEvent()
    {
        // Back reloads the whole MenuScene instead of switching screens through the screen
        // manager.
        Application.LoadLevel("MenuScene");
    }

    public override void OnExitAnimationCompleted()
    {
        if (this.mHider != null)
        {
            this.mHider.GetComponent<Hider>().HidePartialObjects(false);
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && (item.name == "BackToHomeButton"))
        {
            Application.LoadLevel("MenuScene");
        }
    }
}
