/*
 * Toast for quest progress. One Call overload shows an item's icon and name with a count such as
 * "3 / 5"; the other shows a fixed completion line. Both show the object with a two-second
 * countdown. NotificationUIUpdate must be called each frame to run that countdown and hide the
 * object.
 */
using TMPro;
using UnityEngine;

public class QuestProgressNotificationUI : MonoBehaviour
{
    private float reportShowDelay;
    [SerializeField] private tk2dSprite itemIcon;
    [SerializeField] private TextMeshProUGUI itemQtyText;
    [SerializeField] private TextMeshProUGUI itemNameText;
    public bool isActive;

    public void Call(ItemData _data, int _progressCnt, int _goalCnt)
    {
        string itemName, itemProgress;

        itemName = _data.GetLocalizeItemName;
        itemProgress = _progressCnt.ToString() + " / " + _goalCnt.ToString();

        itemIcon.SetSprite(_data.itemIconName);

        itemNameText.text = itemName;
        itemQtyText.text = itemProgress;

        reportShowDelay = 2;
        isActive = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Neither argument is read. The icon sprite is not changed, so it keeps whatever sprite the
    /// previous Call set.
    /// </summary>
    public void Call(QuestData _data, bool _complete)
    {
        itemNameText.text = "Quest complete!";
        itemQtyText.text = "";

        reportShowDelay = 2;
        isActive = true;
        gameObject.SetActive(true);
    }

    public void NotificationUIUpdate()
    {
        if (isActive == false) return;

        if (reportShowDelay > 0)
        {
            reportShowDelay -= Time.deltaTime;

            // The object is hidden and the flag cleared only once the countdown goes below zero.
            if (reportShowDelay < 0)
            {
                gameObject.SetActive(false);
                isActive = false;
            }
        }
    }
}
