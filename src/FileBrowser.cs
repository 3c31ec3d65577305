using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Chooser for a track of the player's own: one button per file of the music folder, plus Cancel.
/// The choice is stored in MusicURL, MusicTitle and MusicDuration.
/// </summary>
public class FileBrowser : GUIItemsManager
{
	public FileBrowserType _BrowserType = FileBrowserType.File;
	public string _MusicFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
	public float _ItemSpacing = 0.6f;

	private void Start()
	{
		string[] lEntries = new string[0];
		if (Directory.Exists(this._MusicFolder))
		{
			lEntries = (this._BrowserType == FileBrowserType.File) ? Directory.GetFiles(this._MusicFolder) : Directory.GetDirectories(this._MusicFolder);
		}
		System.Array.Sort(lEntries);
		for (int i = 0; i < lEntries.Length; i++)
		{
			GameObject lItem = new GameObject(Path.GetFileName(lEntries[i]));
			lItem.transform.parent = base.transform;
			lItem.transform.localPosition = new Vector3(0f, -i * this._ItemSpacing, 0f);
			lItem.AddComponent<GUIText>().text = lItem.name;
			lItem.AddComponent<BoxCollider>().size = new Vector3(8f, this._ItemSpacing, 1f);
			lItem.AddComponent<GUIItemButton>();
		}
		this.Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.audio.PlayOneShot(base.audio.clip);
			if (item.name == "Cancel")
			{
				this._screenManager.LoadScreen("DifficultyMenuItemManager");
			}
			else
			{
				base.StartCoroutine(this.chooseTrack(Path.Combine(this._MusicFolder, item.name)));
			}
		}
	}

	/// <summary>
	/// A track that cannot be loaded counts as 0 seconds, so it gets the invalid-track pop-up too.
	/// </summary>
	private IEnumerator chooseTrack(string path)
	{
		WWW lWWW = new WWW("file://" + path);
		yield return lWWW;
		float lDuration = 0f;
		if (lWWW.error == null)
		{
			lDuration = lWWW.GetAudioClip(false, true).length;
		}
		lWWW.Dispose();
		PlayerPrefs.SetString("MusicURL", path);
		PlayerPrefs.SetString("MusicTitle", Path.GetFileNameWithoutExtension(path));
		PlayerPrefs.SetFloat("MusicDuration", lDuration);
		if (lDuration < 90f)
		{
			this._screenManager.LoadScreen("InvalidPopUpItemManager");
		}
		else
		{
			this._screenManager.userdata = "playGame";
			this._screenManager.LoadScreen("LoadingItemManager");
		}
	}
}
