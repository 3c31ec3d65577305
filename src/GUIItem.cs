using UnityEngine;

public enum eGUI_ITEM_TYPE
{
    Image,
    Text,
    Button
}

public enum eGUI_ITEMS_MANAGER_STATE
{
    Enter,
    Settled,
    Exiting,
    ExitComplete
}

/// <summary>
/// An item of a screen: its kind and how it fades when the screen enters and exits.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public eGUI_ITEM_TYPE _Type;
	/// <summary>
	/// Decides whether this item fades in on enter, out on exit, both, or neither.
	/// </summary>
	public eFadeConditions _FadeCondition;
}
