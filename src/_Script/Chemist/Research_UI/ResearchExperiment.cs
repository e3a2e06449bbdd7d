/*
 * Runs the research minigame for one potion and quest. Call activates the matching
 * ResearchPattern, fills the element bar with that pattern's non-decoy elements, and slides in the
 * lens on LeanTween timers. Input then reaches the ResearchMagnifier, which snaps onto
 * ResearchPoints. Each X press cycles the snapped point's element and re-checks how many points
 * are correct. When every non-decoy point is correct, a timed completion sequence ends in the
 * feature-unlock screen, whose removal unlocks the recipe, completes the quest and raises
 * OnExperimentComplete. Circle opens a quit confirmation, and X inside it cancels the experiment.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;
using UnityEngine.EventSystems;

public class ResearchExperiment : ChemistCustomUI
{
    private enum ExperimentState
    {
        EXPERIMENT,
        CONFIRMATION
    }

    /// <summary>
    /// Switches the X and Circle buttons between playing the minigame and answering the quit
    /// prompt.
    /// </summary>
    private ExperimentState experimentState;
    private ChemistGridUILayout experimentGameLayout;
    private PlayerTwoAxisAction analog;

    [SerializeField] private ResearchMagnifier researchMagnifier;
    private ResearchPattern[] researchPatternAr;
    private ResearchPattern researchPatternData;
    private ChemistQuestEnum.ChemistQuestID researchQuestID;

    [SerializeField] private GameObject researchPatternContainer;
    [SerializeField] private GameObject elementContainer, elementBar;
    [SerializeField] private GameObject lensContainer, potionUnlockContainer;
    /// <summary>
    /// Filled by SetElementList from the active pattern, inactive children included, in hierarchy
    /// order.
    /// </summary>
    private ResearchPoint[] researchPointAr;
    private ResearchElementIcon[] elementAr;
    /// <summary>
    /// Number of non-decoy points, which is how many correct points CheckElementCombination needs
    /// to finish.
    /// </summary>
    private int totalElementList;

    [SerializeField] private Cynobex.SpritedowAnimator.SpriteAnimator researchCompleteFX;
    [SerializeField] private GameObject quitConfirmation;
    [SerializeField] private Vector3 lensShowPosition, lensHidePosition;
    [SerializeField] private TextMeshProUGUI researchTitleTxt;

    private PlayerCharacter playerCharacter;
    public System.EventHandler OnExperimentComplete;
    public System.EventHandler OnExperimentCancel;

    [SerializeField] private List<ControllerEnum.LegendID> legendIDList;

    [SerializeField] private AudioEnum.SFXID onPointChangeSFX, corretSFX, completeSFX, successSFX;

    /// <summary>
    /// Caches the rotate stick plus the element icons and patterns found under their containers.
    /// SetElementList indexes the first five icons, so at least five must exist.
    /// </summary>
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        analog = ControllerManager.GET_CONTROLLER.Rotate;
        elementAr = elementContainer.GetComponentsInChildren<ResearchElementIcon>();
        researchPatternAr = researchPatternContainer.GetComponentsInChildren<ResearchPattern>();
    }
    /// <summary>
    /// The LeanTween.value calls below are used only as timers. Once the 0.33 s slide ends,
    /// elements appear 0.2 s later and point icons start fading in at 0.5 s. Control, the magnifier
    /// and the tutorial arrive at 2 s, so input stays off during the intro.
    /// </summary>
    public void Call(PotionEnum.PotionID _potionID, ChemistQuestEnum.ChemistQuestID _questID)
    {
        base.Call(true);
        SetElementList(_potionID);

        researchTitleTxt.text = GetQuestTitle(_questID);
        researchQuestID = _questID;

        experimentState = ExperimentState.EXPERIMENT;
        DisableControl();

        researchMagnifier.Reset();
        researchMagnifier.active = false;

        elementContainer.SetActive(false);
        lensContainer.SetActive(true);

        lensContainer.transform.localPosition = lensHidePosition;

        LeanTween.move(lensContainer, lensShowPosition, 0.33f).setOnComplete(()=> 
        {
            LeanTween.value(lensContainer, 0f, 1f, 0.2f).setOnComplete(() =>
            {
                elementContainer.SetActive(true);
            });
            LeanTween.value(lensContainer, 0f, 1f, 0.5f).setOnComplete(() => 
            {
                for (int i = 0; i < researchPointAr.Length; i++)
                {
                    researchPointAr[i].ShowIcon(i);
                }
            });
            LeanTween.value(lensContainer, 0f, 1f, 2f).setOnComplete(()=> 
            {
                researchMagnifier.active = true;
                EnableControl();
                UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.RESEARCH_MINIGAME);

            });
        });

        if(playerCharacter == null)
        {
            playerCharacter = (PlayerCharacter)World.GET_PLAYER;
        }

        UIManager.CHEMIST_LEGEND.Set(legendIDList);
    }

    /// <summary>
    /// The grid offsets are ignored; the magnifier moves by the analog rotate vector so it can
    /// travel diagonally and at partial speed.
    /// </summary>
    public override void Navigate(int _x, int _y)
    {
        switch (experimentState)
        {
            case ExperimentState.EXPERIMENT:
                researchMagnifier.Move(analog.Vector);
                break;
        }
    }

    public override void OnXButtonPress()
    {
        switch (experimentState)
        {
            case ExperimentState.EXPERIMENT:
                {
                    // Null while the magnifier is not snapped onto a point, so the press does
                    // nothing.
                    ResearchPoint _symptom = researchMagnifier.GetCurrentResearchPoint;

                    if (_symptom == null)
                        return;

                    int _itemID = _symptom.id;
                    // Looks up the bar icon whose slot id equals the point's id; it may be null,
                    // hence the checks below.
                    ResearchElementIcon _elementIcon = GetElementIconByID(_itemID);

                    _symptom.ChangeElementIcon();

                    if (_symptom.isCorrect)
                    {
                        Chemist_SFX.PLAY_SFX_UI(corretSFX);
                        _symptom.CallResonateFX();
                        if (_elementIcon != null)
                        {
                            _elementIcon.match = true;
                        }
                    }
                    else
                    {
                        Chemist_SFX.PLAY_SFX_UI(onPointChangeSFX);
                        _symptom.RemoveResonateFX();
                        if (_elementIcon != null)
                        {
                            _elementIcon.match = false;
                        }
                    }

                    // Must run after the point's element has changed so the count includes this
                    // press; RefreshCursor then shows the new element name in the pin label.
                    CheckElementCombination();
                    researchMagnifier.RefreshCursor();
                }
                break;

            case ExperimentState.CONFIRMATION:
                {
                    quitConfirmation.SetActive(false);
                    // Confirming the quit prompt runs the base Circle handling, not this class's
                    // override, and then notifies listeners that the experiment was cancelled.
                    base.OnCircleButtonPress();

                    if (OnExperimentCancel != null)
                        OnExperimentCancel.Invoke(this, System.EventArgs.Empty);
                }
                break;
        }
    }

    /// <summary>
    /// Circle toggles the quit prompt, so a second press dismisses it and resumes the experiment.
    /// </summary>
    public override void OnCircleButtonPress()
    {
        switch (experimentState)
        {
            case ExperimentState.EXPERIMENT:
                quitConfirmation.SetActive(true);
                experimentState = ExperimentState.CONFIRMATION;
                break;

            case ExperimentState.CONFIRMATION:
                quitConfirmation.SetActive(false);
                experimentState = ExperimentState.EXPERIMENT;
                break;
        }
    }

    /// <summary>
    /// Keeps the last pattern whose potion matches, hides every other pattern, and resets and
    /// numbers all its points, decoys included. For example, with four points of which one is a
    /// decoy, totalElementList becomes 3. Slots 0 to 2 are filled and shown, slots 3 and 4 are
    /// hidden, and the bar shifts to x = -15.
    /// </summary>
    private void SetElementList(PotionEnum.PotionID _potionID)
    {
        for (int i = 0; i < researchPatternAr.Length; i++)
        {
            if (researchPatternAr[i].GetPotionID == _potionID)
            {
                researchPatternData = researchPatternAr[i];
            }
            researchPatternAr[i].gameObject.SetActive(false);
        }

        researchPatternData.gameObject.SetActive(true);
        researchPointAr = researchPatternData.GetComponentsInChildren<ResearchPoint>(true);

        List<ResearchPoint> _symptomPointList = new List<ResearchPoint>();
        List<ItemEnum.ItemProps> _elementList = new List<ItemEnum.ItemProps>();
        for (int i = 0; i < researchPointAr.Length; i++)
        {
            ResearchPoint _point = researchPointAr[i];
            _point.ResetPoint();
            _point.SetButtonID(i);
            _symptomPointList.Add(_point);

            if (!_point.isDecoy)
            {
                _elementList.Add(_point.GetCorrectElementID);
            }     
        }
        totalElementList = _elementList.Count;
        researchMagnifier.AssignSymptomList(_symptomPointList);

        int _count = 0;
        // Up to five element slots are filled in order. Elements beyond the fifth get no icon, but
        // they still count toward totalElementList.
        for (int i = 0; i < 5; i++)
        {
            bool _status = false;
            if (_count < _elementList.Count)
            {
                elementAr[_count].Set(_elementList[i], i);
                elementAr[_count].match = false;
                _count++;
                _status = true;
            }

            elementAr[i].gameObject.SetActive(_status);
        }

        // Counts of 3, 4 and 5 shift the bar left to keep it visually centred. Any other count
        // leaves the bar's current x unchanged.
        Vector3 _newPos = elementBar.transform.localPosition;
        if (_count == 3)
        {
            _newPos.x = -15f;
        }
        if (_count == 4)
        {
            _newPos.x = -20f;
        }
        if (_count == 5)
        {
            _newPos.x = -30f;
        }
        elementBar.transform.localPosition = _newPos;
    }

    private void CheckElementCombination()
    {
        // Decoy points never report isCorrect, so they can never help reach the total.
        int _state = 0;
        for (int i = 0; i < researchPointAr.Length; i++)
        {
            if (researchPointAr[i].isCorrect)
            {
                _state++;
            }
        }

        if (_state >= totalElementList)
        {
            // Input is disabled at once, so nothing can change the points during the celebration.
            // The callbacks that follow are offsets from the 1 s mark: the containers hide at 3 s,
            // the happy animation and success sound play at 3.5 s, and the unlock UI appears at 6
            // s.
            DisableControl();

            LeanTween.value(0f, 1f, 1f).setOnComplete(()=> 
            {
                researchCompleteFX.gameObject.SetActive(true);
                researchCompleteFX.PlayStartingAtFrame(0, true, false, Cynobex.SpritedowAnimator.LoopType.repeat);
                Chemist_SFX.PLAY_SFX_UI(completeSFX);
                LeanTween.value(0f, 1f, 2f).setOnComplete(()=> 
                {
                    lensContainer.SetActive(false);
                    elementContainer.SetActive(false);
                });

                LeanTween.value(0f, 1f, 2.5f).setOnComplete(()=> 
                {
                    if (playerCharacter != null)
                    {
                        playerCharacter.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Happy);
                    }
                    Chemist_SFX.PLAY_SFX_UI(successSFX);
                });

                LeanTween.value(0f, 1f, 5f).setOnComplete(()=> 
                {
                    FeatureUnlockUI _fe = UIManager.FEATURE_UNLOCK_UI;
                    _fe.Call(FeatureEnum.FeatureID.RESEARCH);
                    // BackToGame runs only once the unlock screen is removed, so the recipe unlock
                    // and quest completion wait for the player to dismiss it.
                    _fe.OnRemove += BackToGame;
                });
            });
        }
    }

    /// <summary>
    /// Closes through the base Circle handling and moves the potion from the research list to
    /// unlocked recipes. It completes the quest only if the quest manager finds it, then raises
    /// OnExperimentComplete.
    /// </summary>
    private void BackToGame(object s, System.EventArgs e)
    {
        base.OnCircleButtonPress();
        PotionDataManager.UNLOCK_POTION_RECIPE(researchPatternData.GetPotionID);
        PotionDataManager.REMOVE_RESEARCH(researchPatternData.GetPotionID);

        QuestData _quest = QuestDataManager.GET_QUEST_BY_ID(researchQuestID);
        if (_quest != null)
        {
            _quest.Complete();
        }

        if (OnExperimentComplete != null)
            OnExperimentComplete.Invoke(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// Linear search that returns the first icon with a matching slot id, or null if none matches.
    /// </summary>
    public ResearchElementIcon GetElementIconByID(int _id)
    {
        ResearchElementIcon _icon = null;

        for (int i = 0; i < elementAr.Length; i++)
        {
            if (elementAr[i].GetElementIconID == _id)
            {
                _icon = elementAr[i];
                break;
            }
        }

        return _icon;
    }

    /// <summary>
    /// Drops the last three characters of the quest enum name to build the "Quest/" localisation
    /// key. For example, a 10-character name keeps its first 7 characters. Names shorter than three
    /// characters make Substring throw.
    /// </summary>
    private string GetQuestTitle(ChemistQuestEnum.ChemistQuestID _questID)
    {
        string _questIDString = _questID.ToString();
        string _questIDCut = _questIDString.Substring(0, _questIDString.Length - 3);

        return FungsiJagat.GetLocalizeText("Quest/" + _questIDCut);
    }
}
