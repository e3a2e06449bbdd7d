/*
 * Plays the feature-unlock announcement. Call darkens the screen, picks the child sprite whose
 * name matches the feature, and starts an effect animation whose custom frame events drive the
 * rest. At brightFrame the effect flashes the brightness material and gives the sprite its normal
 * color. At the animation's end the info frames, text and button hint appear in timed steps and
 * control returns. Either confirm button then fades the blackout away and hands off to the base
 * close handling. For features in tutorialFeatureList it also opens the matching tutorial or
 * raises the badge level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Cynobex.SpritedowAnimator;

public class FeatureUnlockUI : ChemistCustomUI
{
    private const string BRIGHTNESS_VARIABLE_MATERIAL = "_Brightness_Fade_1";

    private List<FeatureEnum.FeatureID> tutorialFeatureList;

    [SerializeField] private tk2dBaseSprite blackscreen;
    private List<SpriteRenderer> featureSpriteList;
    [SerializeField] private GameObject featureSpriteContainer;

    [SerializeField] private SpriteAnimator featureUnlockFX;
    [SerializeField] private List<tk2dBaseSprite> featureInfoFrame;
    [SerializeField] private TextMeshProUGUI featureInfoText;
    [SerializeField] private GameObject buttonHint;
    private SpriteRenderer currentSprite;
    private FeatureEnum.FeatureID currentFeatureID;
    private bool isRemoving;

    [SerializeField] private Material brightnessMaterial;
    [SerializeField] private float brightElapsed_1;
    [SerializeField] private float brightElapsed_2;
    [SerializeField] private int brightFrame;

    [SerializeField] private AudioEnum.SFXID featureUnlockSFX;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // These two animator callbacks continue the sequence that Call starts by playing the
        // effect.
        featureUnlockFX.AddCustomEvent(brightFrame).AddListener(OnFeatureFXBright);
        featureUnlockFX.AddCustomEventAtEnd().AddListener(OnFeatureAnimComplete);

        featureSpriteList = new List<SpriteRenderer>();
        // The true argument also collects inactive children; each one is switched on here, but
        // Call hides them all again and shows only the matching one.
        SpriteRenderer[] featureSpriteArray = featureSpriteContainer.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < featureSpriteArray.Length; i++)
        {
            featureSpriteArray[i].gameObject.SetActive(true);
            featureSpriteList.Add(featureSpriteArray[i]);
        }

        // Only features in this list reach RunCompleteCommand after closing. A listed feature with
        // no case there, such as GIFT or FISHING, leaves the tutorial ID at NONE and nothing more
        // happens.
        tutorialFeatureList = new List<FeatureEnum.FeatureID>();
        tutorialFeatureList.Add(FeatureEnum.FeatureID.CLINIC);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.GIFT);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.FISHING);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.DOG_DIGGING);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.DOG_TRACKING);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.DATING);

        tutorialFeatureList.Add(FeatureEnum.FeatureID.MILESTONE_01);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.APPROVAL_BADGE_01);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.APPROVAL_BADGE_02);
        tutorialFeatureList.Add(FeatureEnum.FeatureID.APPROVAL_BADGE_03);
    }

    private void OnFeatureFXBright(BaseAnimator c)
    {
        // The two tweens form one flash. Brightness rises from 0 to 1 over brightElapsed_1, and
        // the sprite switches from black to its normal color at the peak. The second tween waits
        // the same time, then falls back to 0 over brightElapsed_2. With 0.2 and 0.5, the peak is
        // at 0.2 s and the flash ends at 0.7 s.
        LeanTween.value(0, 1, brightElapsed_1).setOnUpdate(
                    (float _a) => {
                        brightnessMaterial.SetFloat(BRIGHTNESS_VARIABLE_MATERIAL, _a);
                    }).setOnComplete(() => {
                        currentSprite.color = StaticParameter.DEFAULT_COLOR;
                    });

        LeanTween.value(1, 0, brightElapsed_2).setDelay(brightElapsed_1).setOnUpdate(
            (float _a) => {
                brightnessMaterial.SetFloat(BRIGHTNESS_VARIABLE_MATERIAL, _a);
            });
    }

    private void OnFeatureAnimComplete(BaseAnimator c)
    {
        // Times count from the end of the animation: the frames fade in from 0.5 to 0.8 s, the
        // text appears at 1.0 s, and the hint and control return at 1.7 s.
        LeanTween.value(0, 1, 0.3f).setDelay(0.5f).setOnUpdate(
            (float _a) =>
            {
                // Only alpha is tweened, and the color comes from the first frame, so every frame
                // ends up with the first frame's RGB.
                Color _c = featureInfoFrame[0].color;
                _c.a = _a;
                for(int i=0; i<featureInfoFrame.Count; i++)
                {
                    featureInfoFrame[i].color = _c;
                }
            });

        LeanTween.value(0, 1, 0.2f).setDelay(0.8f).setOnComplete(() => {
            featureInfoText.gameObject.SetActive(true);
        });

        LeanTween.value(0, 1, 0.2f).setDelay(1.5f).setOnComplete(() => {
            buttonHint.SetActive(true);

            //enable kontrol
            EnableControl();

        });

    }

    #region Controller
    public void Call(FeatureEnum.FeatureID _featureID)
    {
        base.Call(true);

        //disable kontrol
        DisableControl();

        // Resetting isRemoving lets this announcement be closed even after a previous one was.
        currentFeatureID = _featureID;
        isRemoving = false;
        // The localization key is built from the enum name, so CLINIC reads
        // UI/UI_FEATURE_UNLOCK_CLINIC.
        SetFeatureUnlockText(_featureID.ToString());

        //fitur text unlock
        for (int i = 0; i < featureInfoFrame.Count; i++ )
        {
            Color _c = StaticParameter.DEFAULT_COLOR;
            _c.a = 0;
            featureInfoFrame[i].color = _c;
        }
        featureInfoText.gameObject.SetActive(false);
        featureUnlockFX.gameObject.SetActive(false);
        buttonHint.SetActive(false);

        //fitur sprite unlock
        for (int i = 0; i < featureSpriteList.Count; i++)
        {
            featureSpriteList[i].gameObject.SetActive(false);
            // Matching compares the GameObject name with the enum name; if no child matches,
            // currentSprite keeps its value from an earlier call.
            if (featureSpriteList[i].name == _featureID.ToString())
            {
                currentSprite = featureSpriteList[i];
            }
        }

        currentSprite.gameObject.SetActive(true);
        // The sprite stays black until OnFeatureFXBright sets its normal color at the flash peak.
        currentSprite.color = StaticParameter.BLACK_COLOR;

        // The blackout rises to 0.7 alpha over 0.2 s before the effect and sound start, and
        // RemoveFeatureUnlockUI fades it back from that same 0.7.
        LeanTween.value(0, 0.7f, 0.2f).setOnUpdate(
            (float _a) => {
                Color _c = blackscreen.color;
                _c.a = _a;
                blackscreen.color = _c;
            }).setOnComplete(()=> {
                currentSprite.gameObject.SetActive(true);
                featureUnlockFX.gameObject.SetActive(true);
                featureUnlockFX.Play(true, false, LoopType.repeat);

                Chemist_SFX.PLAY_SFX_UI(featureUnlockSFX);
            });
    }

    public override void OnXButtonPress()
    {
        // Invoke finds the method by its name string, so this text must stay in step with
        // RemoveFeatureUnlockUI; both buttons use the same 0.1 s delay.
        Invoke("RemoveFeatureUnlockUI", 0.1f);
    }

    public override void OnCircleButtonPress()
    {
        Invoke("RemoveFeatureUnlockUI", 0.1f);
    }

    private void RemoveFeatureUnlockUI()
    {
        // A second press from either button returns here instead of starting the fade-out again.
        if (isRemoving) return;
        isRemoving = true;
        currentSprite.gameObject.SetActive(false);
        for (int i = 0; i < featureInfoFrame.Count; i++)
        {
            Color _c = StaticParameter.DEFAULT_COLOR;
            _c.a = 0;
            featureInfoFrame[i].color = _c;
        }
        featureInfoText.gameObject.SetActive(false);
        featureUnlockFX.gameObject.SetActive(false);
        buttonHint.SetActive(false);

        LeanTween.value(0.7f, 0, 0.3f).setDelay(0.2f).setOnUpdate(
            (float _a) => {
                Color _c = blackscreen.color;
                _c.a = _a;
                blackscreen.color = _c;
            }).setOnComplete(() => {
                // The base close handling runs only once the blackout has faded, and the tutorial
                // check follows it.
                base.OnCircleButtonPress();

                if (tutorialFeatureList.Contains(currentFeatureID))
                {
                    RunCompleteCommand();
                }
            });
    }

    private void RunCompleteCommand()
    {
        // MOON_BROOCH shares the DATING tutorial. Badge 1 raises the badge level and opens its
        // tutorial, while badges 2 and 3 only raise the level and leave the ID at NONE.
        TutorialEnum.TutorialID _tutorialID = TutorialEnum.TutorialID.NONE;
        switch (currentFeatureID)
        {
            case FeatureEnum.FeatureID.CLINIC:
                _tutorialID = TutorialEnum.TutorialID.CLINIC;
                break;
            case FeatureEnum.FeatureID.QUEST_BOARD:
                _tutorialID = TutorialEnum.TutorialID.QUEST_BOARD;
                break;
            case FeatureEnum.FeatureID.DOG_DIGGING:
                _tutorialID = TutorialEnum.TutorialID.DOG_DIGGING;
                break;
            case FeatureEnum.FeatureID.DOG_TRACKING:
                _tutorialID = TutorialEnum.TutorialID.DOG_TRACKING;
                break;
            case FeatureEnum.FeatureID.DATING:
                _tutorialID = TutorialEnum.TutorialID.DATING;
                break;
            case FeatureEnum.FeatureID.MOON_BROOCH:
                _tutorialID = TutorialEnum.TutorialID.DATING;
                break;
            case FeatureEnum.FeatureID.MILESTONE_01:
                _tutorialID = TutorialEnum.TutorialID.COMMUNITY_GROWTH;
                break;
            case FeatureEnum.FeatureID.APPROVAL_BADGE_01:
                _tutorialID = TutorialEnum.TutorialID.APPROVAL_BADGE;
                PlayerData.BadgeLevelUp(1);
                break;
            case FeatureEnum.FeatureID.APPROVAL_BADGE_02:
                PlayerData.BadgeLevelUp(2);
                break;
            case FeatureEnum.FeatureID.APPROVAL_BADGE_03:
                PlayerData.BadgeLevelUp(3);
                break;
        }

        if (_tutorialID != TutorialEnum.TutorialID.NONE)
        {
            // Control is held off for 0.3 s, then switched back on just before the tutorial is
            // called.
            ControllerManager.CONTROL_ACTIVE = false;

            LeanTween.value(0, 1, 0.3f).setOnComplete(() => {
                ControllerManager.CONTROL_ACTIVE = true;
                UIManager.TUTORIAL_UI.Call(_tutorialID);
            });
        }

    }

    private void SetFeatureUnlockText(string _featureID)
    {
        featureInfoText.text = FungsiJagat.GetLocalizeText("UI/UI_FEATURE_UNLOCK_" + _featureID);
    }

    #endregion


}
