/*
 * Shows a reputation change. Set takes a state key, shows its localized text under the "UI/"
 * prefix, and turns on the up or down indicator object that matches the key. It then places the
 * panel at a z depth equal to its layer and marks it active. FadeOutNotificationUI sets one alpha
 * on the text, background, both reputation icons and both arrows.
 */
using TMPro;
using UnityEngine;

public class ReputationNotificationUI : ChemistNotificationUI
{
    #region CONSTANT VARIABLE
    /// <summary>
    /// Set compares its key against these constants. Callers must pass one of these exact strings
    /// for an indicator to appear.
    /// </summary>
    private const string REPUTATION_UP = "UI_REPUTATION_UP";
    private const string REPUTATION_DOWN = "UI_REPUTATION_DOWN";
    #endregion

    #region VARIABLE
    [SerializeField] private tk2dSlicedSprite reputationBG;
    [SerializeField] private tk2dSprite reputation_1;
    [SerializeField] private tk2dSprite reputation_2;
    [SerializeField] private tk2dSprite arrowUp;
    [SerializeField] private tk2dSprite arrowDown;
    [SerializeField] private TextMeshProUGUI reputationInfoTxt;

    [SerializeField] private GameObject repUpObj;
    [SerializeField] private GameObject repDownObj;
    #endregion

    #region FUNCTION REGION
    public void Set(string _reputationState, int _layer)
    {
        Vector3 position = this.transform.localPosition;
        position.z = _layer;
        this.transform.localPosition = position;

        this.reputationInfoTxt.text = FungsiJagat.GetLocalizeText("UI/" + _reputationState);

        // A key that matches neither constant still gets its text, but both indicator objects stay
        // hidden.
        repUpObj.SetActive(_reputationState == REPUTATION_UP);
        repDownObj.SetActive(_reputationState == REPUTATION_DOWN);

        isActive = true;
    }


    protected override void FadeOutNotificationUI(float _a)
    {
        Color reputationInfoTxtAlpha = this.reputationInfoTxt.color;
        Color reputationBGAlpha = this.reputationBG.color;
        Color reputation_1Alpha = this.reputation_1.color;
        Color arrowUpAlpha = this.arrowUp.color;
        Color arrowDownAlpha = this.arrowDown.color;

        reputationInfoTxtAlpha.a = _a;

        reputationBGAlpha.a = _a;
        reputation_1Alpha.a = _a;
        arrowUpAlpha.a = _a;
        arrowDownAlpha.a = _a;

        reputationInfoTxt.color = reputationInfoTxtAlpha;
        reputationBG.color = reputationBGAlpha;
        reputation_1.color = reputation_1Alpha;
        arrowUp.color = arrowUpAlpha;
        // reputation_2 takes reputation_1's whole colour, RGB included, with the new alpha.
        reputation_2.color = reputation_1Alpha;
        arrowDown.color = arrowDownAlpha;
    }
    #endregion
}
