using UnityEngine;

/// <summary>
/// Change texture.
/// 
/// Allows button like functions to render custom UI 
/// </summary>
public class ChangeTexture : MonoBehaviour {
	
	//Custom UI textures rendered
	public Texture _NormalTexture;		//Normal
	public Texture _SelectedTexture;	//Selected
	public Texture _DisabledTexture;	//Disabled
	public Texture _DisabledSelectTexture;//Disabled selected

	bool mbDisabled = false;
	// Use this for initialization
	void Start () 
	{
		if (mbDisabled)
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		else
			gameObject.renderer.material.mainTexture = _NormalTexture;
	}

	/// <summary>
	/// The texture is picked from the disabled and selected flags together, giving four
	/// combinations.
	/// </summary>
	public void setSelected(bool pbSelected)
	{
		if (!mbDisabled)
		{
			if (pbSelected)
				gameObject.renderer.material.mainTexture = _SelectedTexture;
			else
				gameObject.renderer.material.mainTexture = _NormalTexture;
		}
		else
		{
			if (pbSelected)
				gameObject.renderer.material.mainTexture = _DisabledSelectTexture;
			else
				gameObject.renderer.material.mainTexture = _DisabledTexture;
		}
	}

	public void setDisabled(bool pbDisabled)
	{
		mbDisabled = pbDisabled;
		if (mbDisabled)
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		else
			gameObject.renderer.material.mainTexture = _NormalTexture;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
