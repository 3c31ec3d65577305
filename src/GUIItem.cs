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
