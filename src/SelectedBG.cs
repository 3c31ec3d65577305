using UnityEngine;

/// <summary>
/// Selected BG.
/// 
/// Changes the selected background of the difficulty menu.  
/// </summary>
public class SelectedBG : MonoBehaviour {
	
	//Array of textures
	public Texture[] _AvailableTextures;
	// Use this for initialization
	void Start () 
	{
		//Random selection of textuer
		int i = Random.Range(0, 4);	
		print(i);
        renderer.material.SetTexture("_MainTex",_AvailableTextures[i]);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
