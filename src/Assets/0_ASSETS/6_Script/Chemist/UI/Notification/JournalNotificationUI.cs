/*
 * Journal-update notification. Set places it at a z depth equal to its layer, leaving x and y as
 * set in the scene, and marks it active. FadeOutNotificationUI, the override hook of
 * ChemistNotificationUI, puts the same alpha on the background, icon and update text, and each
 * element keeps its own RGB.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class JournalNotificationUI : ChemistNotificationUI
{
    #region VARIABLE
    [SerializeField] private tk2dSlicedSprite BG;
    [SerializeField] private tk2dSprite journalIcon;
    [SerializeField] private TextMeshProUGUI journalUpdateTxt;
    #endregion

    #region FUNCTION REGION

    public void Set(int _layer)
    {
        Vector3 position = this.transform.localPosition;

        position.z = _layer;
        this.transform.localPosition = position;

        isActive = true;
    }
    protected override void FadeOutNotificationUI(float _a)
    {
        Color journalUpdateTxtAlpha = this.journalUpdateTxt.color;
        Color BGAlpha = this.BG.color;
        Color journalIconAlpha = this.journalIcon.color;

        journalUpdateTxtAlpha.a = _a;

        BGAlpha.a = _a;
        journalIconAlpha.a = _a;

        journalUpdateTxt.color = journalUpdateTxtAlpha;
        BG.color = BGAlpha;
        journalIcon.color = journalIconAlpha;
    }
    #endregion
}
