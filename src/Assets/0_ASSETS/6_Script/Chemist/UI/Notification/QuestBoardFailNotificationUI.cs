/*
 * Notification for a failed quest. Set shows the quest name followed by the suffix " Fail", puts
 * the panel at a z depth equal to its layer, and marks it active. The fade override applies one
 * alpha to both the text and the background.
 */
using TMPro;
using UnityEngine;

public class QuestBoardFailNotificationUI : ChemistNotificationUI
{
    #region VARIABLE
    [SerializeField] private tk2dSlicedSprite questBG;
    [SerializeField] private TextMeshProUGUI questNameText;
    #endregion

    #region FUNCTION REGION
    public void Set(string _questName, int _layer)
    {
        Vector3 position = this.transform.localPosition;

        position.z = _layer;
        this.transform.localPosition = position;

        // The suffix is appended as a literal string and does not go through localization.
        questNameText.text = _questName + " Fail";

        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color questNameTextAlpha = this.questNameText.color;
        Color questBGAlpha = this.questBG.color;

        questNameTextAlpha.a = _a;

        questBGAlpha.a = _a;

        questNameText.color = questNameTextAlpha;
        questBG.color = questBGAlpha;
    }
    #endregion
}
