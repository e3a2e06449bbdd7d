/*
 * Notification showing a gold amount, with a fade hook over its text, icon and background.
 */
using UnityEngine;

public class GetGoldNotificationUI : ChemistNotificationUI
{
    [SerializeField] private tk2dBaseSprite itemBG;
    [SerializeField] private tk2dBaseSprite itemIcon;
    [SerializeField] private TMPro.TextMeshProUGUI itemNameText;

    public void Set(int _layer, int _gold, bool _isNew = false)
    {
        Vector3 temp = transform.localPosition;
        temp.z = _layer;
        transform.localPosition = temp;

        // Example: 250 gold shows as "250(g)".
        itemNameText.text = _gold.ToString() + "(g)";

        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color tempTextColor = itemNameText.color;
        Color tempBGColor = itemBG.color;

        tempTextColor.a = _a;
        tempBGColor.a = _a * 0.8f;

        itemNameText.color = tempTextColor;
        // The icon takes the text's colour, and the background gets 80% of the alpha.
        itemIcon.color = tempTextColor;
        itemBG.color = tempBGColor;
    }
}
