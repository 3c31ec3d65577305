/*
 * Routes selections from the TrayMenu on the same object to menu actions. Start asks the external
 * interface to show top banner ads, then registers trayMenuCallBack as the tray's callback. Each
 * recognised item name plays the attached audio clip and then opens a screen through
 * _ScreenManager, setting PlayFromLibrary or userdata first where needed; unrecognised names do
 * nothing.
 */
using UnityEngine;

public class MenuTrayDelegate : MonoBehaviour 
{
	public TrayMenu mTrayMenu;
	public ScreenManager _ScreenManager;
	
	// Use this for initialization
	void Start () 
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);
	}

	void trayMenuCallBack(string objectSelected)
	{
		if (objectSelected == "PlayButton")
		{
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("PlayFromLibrary", 0);
			_ScreenManager.LoadScreen("DifficultyMenuItemManager"); 
		}
		if (objectSelected == "SelectTrack")
		{
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("PlayFromLibrary", 1);
			// userdata is assigned before LoadScreen, so it is already set when the loading screen
			// is requested.
			_ScreenManager.userdata = "loadMusic";
			_ScreenManager.LoadScreen("LoadingItemManager"); 
		}
		else if (objectSelected == "Store")
		{
			audio.PlayOneShot(audio.clip);
			_ScreenManager.userdata = "loadStore";
			_ScreenManager.LoadScreen("LoadingItemManager"); 
		}
		else if (objectSelected == "HighScore")
		{
			audio.PlayOneShot(audio.clip);
			_ScreenManager.userdata = "loadScore";
			_ScreenManager.LoadScreen("LoadingItemManager"); 
		}
		else if (objectSelected == "Credits")
		{
			audio.PlayOneShot(audio.clip);
			Application.OpenURL("http://www.gamestudio.example/");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
