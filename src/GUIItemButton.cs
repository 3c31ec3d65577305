using UnityEngine;

/// <summary>
/// A button item. A disabled button reports no selection.
/// </summary>
public class GUIItemButton : GUIItem
{
	bool mbDisabled = false;

	public bool IsDisabled
	{
		get { return mbDisabled; }
	}

	public void setDisabled(bool pbDisabled)
	{
		mbDisabled = pbDisabled;
		ChangeTexture changeTexture = gameObject.GetComponent<ChangeTexture>();
		if (changeTexture != null)
			changeTexture.setDisabled(pbDisabled);
	}
}
