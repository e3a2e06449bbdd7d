/*
 * Scrolls a credits container upward on each UI update until it reaches a limit, then fades the
 * blackscreen out. InitChemistCustomUI must run first: it picks the NorreLor container and its
 * limit, hides the Fendavan container, and records the start position and blackscreen alpha. Call
 * restores both of those recorded values each time the screen opens. Call also sets the shared
 * ChemistEventManager.IS_ENDING flag. Remove reads that flag to decide whether to switch back to
 * town music, then clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditsRollUI : ChemistCustomUI
{
    [SerializeField]
    private AudioEnum.BGMID creditsBGM;

    [SerializeField]
    private GameObject creditsContainerNorreLor;
    [SerializeField]
    private GameObject creditsContainerFendavan;
    [SerializeField]
    private GameObject topBlackbar;
    [SerializeField]
    private GameObject bottomBlackbar;

    private GameObject creditsContainer;

    [SerializeField]
    private tk2dBaseSprite blackscreen;

    [SerializeField]
    private float rollSpeed;
    [SerializeField]
    private float maxContainerNorreLor;
    [SerializeField]
    private float maxContainerFendavan;
    private float maxContainerY;

    private bool creditsRollStart;
    private Vector3 creditsContainerDefaultPos;
    private Vector3 creditsContainerPos;

    private float blackscreenDefaultAlpha;

    [SerializeField]
    private List<ControllerEnum.LegendID> creditsLegendList;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // The limit and the container are chosen as a pair; only the NorreLor container is rolled.
        maxContainerY = maxContainerNorreLor;
        creditsContainer = creditsContainerNorreLor;
        creditsContainerFendavan.SetActive(false);

        creditsRollStart = false;

        creditsContainerDefaultPos = creditsContainer.transform.localPosition;

        blackscreenDefaultAlpha = blackscreen.color.a;
    }
    
    public void Call(bool _isEnding = true)
    {
        base.Call();
        EnableControl();
        
        creditsContainer.transform.localPosition = creditsContainerDefaultPos;
        creditsContainerPos = creditsContainerDefaultPos;
        topBlackbar.SetActive(false);
        bottomBlackbar.SetActive(false);

        Color _c = blackscreen.color;
        _c.a = blackscreenDefaultAlpha;
        blackscreen.color = _c;

        creditsRollStart = true;

        // When this is not the ending, the credits legend is shown instead.
        ChemistEventManager.IS_ENDING = _isEnding;

        if(!_isEnding)
        {
            UIManager.CHEMIST_LEGEND.Set(creditsLegendList);
        }
    }

    protected override void Remove()
    {
        base.Remove();

        creditsRollStart = false;

        // Only the ending path switches back to town music before the flag is reset below.
        if(ChemistEventManager.IS_ENDING)
        {
            Chemist_BGM.STOP_CURRENT_BGM(2);
            Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_TOWN, -1, 2);
        }

        ChemistEventManager.IS_ENDING = false;
        // Cancelling tweens on this object stops a blackscreen fade that is still running.
        LeanTween.cancel(base.gameObject);
    }

    /// <summary>
    /// Hands the screen to a scripted event: hides the legend, switches to the credits music and
    /// shows the black bars, which Call hides again.
    /// </summary>
    public void DisableControlForEvent()
    {
        DisableControl();
        UIManager.CHEMIST_LEGEND.Hide();

        Chemist_BGM.STOP_CURRENT_BGM(2);
        Chemist_BGM.PLAY_MAIN_BGM(creditsBGM, -1, 2);

        topBlackbar.SetActive(true);
        bottomBlackbar.SetActive(true);
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();

        if (creditsRollStart)
        {
            // rollSpeed is added once per update call with no time factor. For example, rollSpeed
            // 0.5 moves the container 30 units over 60 updates.
            creditsContainerPos.y += rollSpeed;
            creditsContainer.transform.localPosition = creditsContainerPos;
            
            // Rolling stops on the first update where the position reaches or passes the limit,
            // and the container stays there.
            if (creditsContainerPos.y >= maxContainerY)
            {
                RemoveCreditsContainer();
            }
        }
    }

    /// <summary>
    /// Fades the blackscreen from its recorded alpha to 0 over 0.33 seconds. Only the alpha of the
    /// copied colour changes, and the tween is tied to this gameObject so Remove can cancel it.
    /// </summary>
    private void RemoveCreditsContainer()
    {
        creditsRollStart = false;
        Color _c = blackscreen.color;

        LeanTween.value(gameObject, blackscreenDefaultAlpha, 0, 0.33f).setOnUpdate((float _a) =>
        {
            _c.a = _a;
            blackscreen.color = _c;
        });
    }

    /// <summary>
    /// Closes through the base circle-button handling.
    /// </summary>
    public void RemoveCredits()
    {
        base.OnCircleButtonPress();
    }
}
