using UnityEngine;

/// <summary>
/// Loads the screens: the current one exits and a fresh copy of the named prefab enters.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public string userdata = "";			//Handed from one screen to the next
	public GameObject[] _ScreenPrefabs;		//Named after their screen class; the first loads at Start
	public Camera _GUICamera;				//Camera the screens' buttons are picked with

	GUIItemsManager mCurrentScreen;

	void Start()
	{
		LoadScreen(_ScreenPrefabs[0].name);
	}

	public void LoadScreen(string pName)
	{
		GameObject prefab = null;
		for (int i = 0; i < _ScreenPrefabs.Length; i++)
		{
			if (_ScreenPrefabs[i].name == pName)
			{
				prefab = _ScreenPrefabs[i];
				break;
			}
		}
		// An unknown name only logs; the current screen stays and is not exited.
		if (prefab == null)
		{
			Debug.Log("ScreenManager: no screen named " + pName);
			return;
		}

		if (mCurrentScreen != null)
			mCurrentScreen.ExitScreen();

		GameObject screen = (GameObject)Instantiate(prefab);
		// Instantiate appends "(Clone)"; resetting it keeps the screen's name equal to its
		// prefab's.
		screen.name = prefab.name;
		mCurrentScreen = screen.GetComponent<GUIItemsManager>();
	}
}
