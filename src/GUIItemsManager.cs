using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. It fades the screen's items in and out on real time, so a screen still
/// runs while Time.timeScale is 0, and turns a press and release on one enabled button into
/// OnSelectedEvent once the screen has settled.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public ScreenManager _screenManager;
	public eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Enter;
	public float _AnimationDuration = 0.3f;		//Entry and exit time, in real seconds
	public float _RayCastDepth = 50;			//Depth of collider registering

	GUIItem[] mItems;
	List<GUIItemButton> mTabButtons;
	GUIItemButton mPressedButton;
	float mfStartTime;
	RaycastHit mRaycastHit;

	public void Init()
	{
		_screenManager = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		mItems = GetComponentsInChildren<GUIItem>();
		// The screen may have been told to exit before it started.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
			return;
		meState = eGUI_ITEMS_MANAGER_STATE.Enter;
		mfStartTime = Time.realtimeSinceStartup;
		setItemsAlpha(eFadeConditions.FadeInOnly, 0);
	}

	public void ExitScreen()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting || meState == eGUI_ITEMS_MANAGER_STATE.ExitComplete)
			return;
		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		mfStartTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float progress = 1;
		if (_AnimationDuration > 0)
			progress = Mathf.Clamp01((Time.realtimeSinceStartup - mfStartTime) / _AnimationDuration);

		if (meState == eGUI_ITEMS_MANAGER_STATE.Enter)
		{
			setItemsAlpha(eFadeConditions.FadeInOnly, progress);
			if (progress >= 1)
			{
				meState = eGUI_ITEMS_MANAGER_STATE.Settled;
				OnEntryAnimationCompleted();
			}
		}
		else if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			handleInput();
		}
		else if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
		{
			setItemsAlpha(eFadeConditions.FadeOutOnly, 1 - progress);
			if (progress >= 1)
			{
				meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
				OnExitAnimationCompleted();
				Destroy(gameObject);
			}
		}
	}

	void handleInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			mPressedButton = buttonAt(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			GUIItemButton pressedButton = mPressedButton;
			mPressedButton = null;
			GUIItemButton button = buttonAt(Input.mousePosition);
			if (button != null && button == pressedButton)
				OnSelectedEvent(button);
		}
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled && Input.GetKeyDown("escape"))
			OnBackButtonEvent();
	}

	//The enabled button of this screen under the screen point, or null
	GUIItemButton buttonAt(Vector3 pvecScreenPoint)
	{
		Vector3 origin = _screenManager._GUICamera.ScreenToWorldPoint(pvecScreenPoint);
		if (!Physics.Raycast(origin, new Vector3(0, 0, 1), out mRaycastHit, _RayCastDepth))
			return null;
		GUIItemButton button = mRaycastHit.collider.gameObject.GetComponent<GUIItemButton>();
		if (button == null || button.IsDisabled || System.Array.IndexOf(mItems, button) < 0)
			return null;
		return button;
	}

	//Sets the alpha of the items that fade this way (FadeInAndOut fades both ways)
	void setItemsAlpha(eFadeConditions peFade, float pfAlpha)
	{
		if (mItems == null)
			return;
		for (int i = 0; i < mItems.Length; i++)
		{
			GUIItem item = mItems[i];
			if (item == null || item.renderer == null)
				continue;
			if (item._FadeCondition != peFade && item._FadeCondition != eFadeConditions.FadeInAndOut)
				continue;
			Color color = item.renderer.material.color;
			color.a = pfAlpha;
			item.renderer.material.color = color;
		}
	}

	public void setAsTabButton(string pName)
	{
		if (mTabButtons == null)
			mTabButtons = new List<GUIItemButton>();
		mTabButtons.Add(transform.FindChild(pName).GetComponent<GUIItemButton>());
	}

	public void setTabButtonActive(int piIndex, bool pbActive)
	{
		ChangeTexture changeTexture = mTabButtons[piIndex].GetComponent<ChangeTexture>();
		if (changeTexture != null)
			changeTexture.setSelected(pbActive);
	}

	public virtual void OnBackButtonEvent()
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}
}
