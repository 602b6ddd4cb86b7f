/*
 * Placed on clickable items. On click it maps the type number set in the inspector to an ItemTipUI
 * tip kind and opens the tip panel.
 */
using UnityEngine;

public class ItemTipProperty : MonoBehaviour
{

    public int type;

    void onMouseClick()
    {
        ItemTipUI.ItemNameType itemType;
        // Types 0 to 3 share the puzzle tip and 9 to 11 share the ticket tip. Types 6 to 8 and any
        // number above 14 open nothing, because default returns before the panel is shown.
        switch (type)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                itemType = ItemTipUI.ItemNameType.ItemName_PUZZLE;
                break;
            case 4:
                itemType = ItemTipUI.ItemNameType.ItemName_MELON;
                break;
            case 5:
                itemType = ItemTipUI.ItemNameType.ItemName_PEACH;
                break;
            case 9:
            case 10:
            case 11:
                itemType = ItemTipUI.ItemNameType.ItemName_TICKET;
                break;
            case 12:
                itemType = ItemTipUI.ItemNameType.ItemName_ACTIVITY;
                break;
            case 13:
                itemType = ItemTipUI.ItemNameType.ItemName_APPLE;
                break;
            case 14:
                itemType = ItemTipUI.ItemNameType.ItemName_SWEAT;
                break;
            default:
                return;
        }
        UIManager.self.itemTipUI.show(itemType);
	}

    void Start()
    {

    }

    void Update()
    {

    }
}
