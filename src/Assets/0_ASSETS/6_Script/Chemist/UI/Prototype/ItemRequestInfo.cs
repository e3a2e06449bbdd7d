/*
 * Shows one requested item row with an icon, a localized name and a current/target counter. The
 * ItemData overload takes the icon name and localized name from the item and forwards them to the
 * string overload. Set activates the row and Hide deactivates it.
 */
using UnityEngine;
using TMPro;

public class ItemRequestInfo : MonoBehaviour
{
    [SerializeField] private tk2dSprite itemIcon;
    [SerializeField] private TextMeshProUGUI itemNameTxt;
    [SerializeField] private TargetCounter itemCounter;

    public void Set(string _iconName, string _itemName, int _current, int _target)
    {
        gameObject.SetActive(true);

        itemIcon.SetSprite(_iconName);
        itemNameTxt.text = _itemName;

        itemCounter.Init(_target);
        itemCounter.Set(_current);
    }

    public void Set(ItemData _itemData, int _current, int _target)
    {
        Set(_itemData.itemIconName, _itemData.GetLocalizeItemName, _current, _target);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
