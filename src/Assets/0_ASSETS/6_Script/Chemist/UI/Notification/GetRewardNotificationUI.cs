/*
 * Pops up a reward toast for one item. Call fills in the icon, name and quantity and shows the
 * object with a two-second countdown. ItemNotificationUpdate must be called by its owner each
 * frame to run that countdown and hide the object when it drops below zero.
 */
using TMPro;
using UnityEngine;

public class GetRewardNotificationUI : MonoBehaviour
{
    #region VARIABLE
    private float timeElapsed;
    private float notifShowDelay;
    [SerializeField] private tk2dSprite itemIcon;
    [SerializeField] private TextMeshProUGUI itemQtyText;
    [SerializeField] private TextMeshProUGUI itemNameText;
    public bool isActive;
    #endregion

    public void Call(ItemData _data)
    {
        itemIcon.SetSprite(_data.itemIconName);

        itemNameText.text = _data.GetLocalizeItemName;

        // A quantity of 1 or less shows no number, so a single item displays only its name.
        if (_data.itemQty > 1)
        {
            itemQtyText.text = _data.itemQty.ToString();
        }
        else itemQtyText.text = "";

        notifShowDelay = 2;
        isActive = true;
        gameObject.SetActive(true);
    }

    public void ItemNotificationUpdate()
    {
        if (isActive == false) return;

        if (notifShowDelay > 0)
        {
            notifShowDelay -= Time.deltaTime;

            if (notifShowDelay < 0)
            {
                gameObject.SetActive(false);
                isActive = false;
            }
        }
    }
}
