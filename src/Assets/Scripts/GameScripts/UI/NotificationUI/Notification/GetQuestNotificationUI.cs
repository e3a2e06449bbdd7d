/*
 * Notification for a received quest: Set writes only the quest name and layer, and the fade hook
 * dims name, icon, info text and background together.
 */
using UnityEngine;

public class GetQuestNotificationUI : ChemistNotificationUI
{
    [SerializeField] private tk2dBaseSprite questBG;
    [SerializeField] private tk2dSprite questIcon;
    [SerializeField] private TMPro.TextMeshProUGUI questNameText;
    [SerializeField] private TMPro.TextMeshProUGUI infoText;

    public void Set(QuestData _questData, int _layer)
    {
        Vector3 temp = transform.localPosition;
        temp.z = _layer;
        transform.localPosition = temp;

        // The info text and icon are not changed here and keep whatever content they already have.
        questNameText.text = _questData.GetQuestName;
        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color tempTextColor = questNameText.color;
        Color tempBGColor = questBG.color;
        Color tempInfoColor = infoText.color;

        tempTextColor.a = _a;
        tempBGColor.a = _a * 0.8f;
        tempInfoColor.a = _a;

        questNameText.color = tempTextColor;
        // The icon takes the name text's colour, and the background gets 80% of the alpha.
        questIcon.color = tempTextColor;
        questBG.color = tempBGColor;
        infoText.color = tempInfoColor;
    }
}
