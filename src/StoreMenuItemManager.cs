/*
 * Store screen with three tab buttons, each showing one tray of the StoreTraySelection object. It
 * opens on the Vehicle tab, and the back button reloads MenuScene.
 */
using UnityEngine;

public class StoreMenuItemManager : GUIItemsManager
{
    private bool respondToInput = true;

    private void Start()
    {
        this.Init();
        // Tab indexes and tray numbers differ: Extras uses tab 0 with tray 1, Theme uses tab 1
        // with tray 0, and Vehicle uses tab 2 with tray 2.
        this.setAsTabButton("ExtrasButton");
        this.setAsTabButton("ThemeButton");
        this.setAsTabButton("VehicleButton");
        this.setTabButtonActive(0, false);
        this.setTabButtonActive(1, false);
        this.setTabButtonActive(2, true);
        // If the tray object is missing, the tray is not selected and only the tab state changes.
        GameObject traySelection = GameObject.Find("StoreTraySelection");
        if (traySelection != null)
        {
            traySelection.GetComponent<TraySelection>().selectTray(2);
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ((this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && this.respondToInput)
        {
            // The click plays on every settled tap, before the button name is checked, and ignores
            // SoundStatus.
            base.audio.PlayOneShot(base.audio.clip);
            // Each tab tap sets all three tab states, so exactly one stays active.
            if (item.name == "BackButton")
            {
                Application.LoadLevel("MenuScene");
            }
            else if (item.name == "ExtrasButton")
            {
                this.setTabButtonActive(0, true);
                this.setTabButtonActive(1, false);
                this.setTabButtonActive(2, false);
                GameObject traySelection = GameObject.Find("StoreTraySelection");
                if (traySelection != null)
                {
                    traySelection.GetComponent<TraySelection>().selectTray(1);
                }
            }
            else if (item.name == "ThemeButton")
            {
                this.setTabButtonActive(0, false);
                this.setTabButtonActive(1, true);
                this.setTabButtonActive(2, false);
                GameObject traySelection = GameObject.Find("StoreTraySelection");
                if (traySelection != null)
                {
                    traySelection.GetComponent<TraySelection>().selectTray(0);
                }
            }
            else if (item.name == "VehicleButton")
            {
                this.setTabButtonActive(0, false);
                this.setTabButtonActive(1, false);
                this.setTabButtonActive(2, true);
                GameObject traySelection = GameObject.Find("StoreTraySelection");
                if (traySelection != null)
                {
                    traySelection.GetComponent<TraySelection>().selectTray(2);
                }
            }
        }
    }
}
