/*
 * Notification for a received item: Set picks the icon, name, quantity and "New!" label and
 * records the layer in z, and the fade hook dims all of them together, leaving the background at
 * 80% alpha.
 */
using UnityEngine;

public class GetItemNotificationUI : ChemistNotificationUI
{
    [SerializeField] private tk2dBaseSprite itemBG;
    [SerializeField] private tk2dBaseSprite itemIcon;
    [SerializeField] private TMPro.TextMeshProUGUI itemNameText;
    [SerializeField] private TMPro.TextMeshProUGUI newText;
    [SerializeField] private TMPro.TextMeshProUGUI itemQtyText;

    private const string FURNITURE_ID = "FURNITURE_";
    private const string FURNITURE_ICON_NAME = "ICON_FURNITURE";

    public void Set(ItemData _data, int _layer, bool _isNew = false)
    {
        Vector3 temp = transform.localPosition;
        temp.z = _layer;
        transform.localPosition = temp;

        // Any icon name containing "FURNITURE_" shares the one furniture icon.
        if (_data.itemIconName.Contains(FURNITURE_ID))
        {
            itemIcon.SetSprite(FURNITURE_ICON_NAME);
        }
        else
        {
            itemIcon.SetSprite(_data.itemIconName);
        }

        itemNameText.text = _data.GetLocalizeItemName;
        // A quantity is shown only above one; a single item leaves the field empty.
        if(_data.itemQty > 1)
        {
            itemQtyText.text = _data.itemQty.ToString();
        }
        else
        {
            itemQtyText.text = "";
        }

        if (_isNew)
        {
            newText.text = "New!";
        }
        else
        {
            newText.text = "";
        }

        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color tempTextColor = itemNameText.color;
        Color tempBGColor = itemBG.color;
        Color tempNewColor = newText.color;

        tempTextColor.a = _a;
        tempBGColor.a = _a * 0.8f;
        tempNewColor.a = _a;

        itemNameText.color = tempTextColor;
        // Quantity text and icon take the name text's whole colour.
        itemQtyText.color = tempTextColor;
        itemIcon.color = tempTextColor;
        itemBG.color = tempBGColor;
        newText.color = tempNewColor;
    }
}
