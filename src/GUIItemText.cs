using UnityEngine;

/// <summary>
/// A text item; the text is its object's GUIText.
/// </summary>
public class GUIItemText : GUIItem
{
}
