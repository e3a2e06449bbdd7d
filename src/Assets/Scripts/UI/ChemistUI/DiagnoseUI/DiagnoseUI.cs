/*
 * Runs the patient diagnosis screen. The NPC first says its complaints in a speech bubble. A
 * dimmed body view then lets the player move a magnifier over symptom points. X on a point either
 * starts a minigame that decides the diagnosis or, once the point is diagnosed, applies the
 * matching potion from the inventory; Square spends a serum to skip the minigame. Tween timers and
 * callbacks from the body layout, the minigames, npcDiseaseInfo and the bubble text carry control
 * between steps, and most steps disable input until a later callback re-enables it. diagnoseState
 * decides what each button does and moves from NPC_COMPLAINT to BODY to DIAGNOSE_COMPLETE to
 * NPC_THANKING, after which the disease is cured and rewards are paid or an event takes over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using UnityEngine.UI;

public class DiagnoseUI : ChemistCustomUI
{
    #region PUBLIC_VARIABLES
    /// <summary>
    /// Dimming overlay. Its alpha is tweened up to 0.5 when the body view opens and back to 0 after
    /// treatment, and SetDiagnose resets it to 0 on every Call.
    /// </summary>
    [SerializeField] tk2dBaseSprite blackscreen;
    [SerializeField] NpcDiseaseInfo npcDiseaseInfo;
    [SerializeField] DiagnoseComplete diagnoseComplete;
    [SerializeField] DiagnoseMagnifier diagnoseMagnifier;
    /// <summary>
    /// One-shot callbacks: each is invoked once and then set to null. A non-null
    /// OnTreatmentComplete also changes how TreatmentComplete closes the screen and what reward it
    /// pays.
    /// </summary>
    public EventHandler OnDiagnoseComplete;
    public EventHandler OnTreatmentComplete;
    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Selects what OnXButtonPress, OnSquareButtonPress, OnCircleButtonPress and Navigate do.
    /// ChangeLayout also writes it by casting the layout ID, so it tracks whichever layout was
    /// switched to last.
    /// </summary>
    DiagnoseState diagnoseState;
    DiagnoseRhythmGame diagnoseRhythmGame;
    DiagnoseMemoryGame diagnoseMemoryGame;
    DiagnoseDodgeGame diagnoseDodgeGame;
    BodySymptomsLayout bodySymptomLayout;

    NPC npc;
    NPCDatas npcData;
    BubbleText npcBubbleText;
    int dialogID;
    int dialogCnt;
    DialogData dialogData;
    List<DialogData> dialogDataList;

    /// <summary>
    /// Set by OnMiniGameComplete and applied later by OnZoomOutComplete; diagnoseScore is -10 on
    /// failure and 10 on either success grade.
    /// </summary>
    bool diagnoseSuccess;
    int diagnoseScore;
    /// <summary>
    /// Point that the last X or Square press acted on. The zoom, minigame and FX callbacks all read
    /// this field rather than their sender, so it has to stay unchanged while a diagnosis is
    /// running.
    /// </summary>
    SymptomPointButton selectedSymptomPoint;
    DiseaseData npcDiseaseData;
    /// <summary>
    /// Replaced by the disease's complaint list in SetComplainList; complaintCnt is the index of
    /// the line currently shown in the bubble.
    /// </summary>
    List<string> complaintList;
    int complaintCnt;
    int complaintID;
    PlayerTwoAxisAction analog;

    [SerializeField] AudioEnum.SFXID serumUsedSFX;
    [SerializeField] AudioEnum.SFXID symptomSelectSFX;
    [SerializeField] AudioEnum.SFXID symptomHealSFX;
    [SerializeField] AudioEnum.SFXID errorSFX;
    [SerializeField] DiagnoseRewardSetting diagnoseRewardSetting;
    #endregion

    #region ENUMS
    /// <summary>
    /// BODY (value 0) is also used as a layout ID by GetLayoutByID, ShowLayout, HideLayout and
    /// ChangeLayout, and ChangeLayout casts IDs back into this enum, so reordering the members
    /// changes which layout is addressed.
    /// </summary>
    enum DiagnoseState
    {
        BODY,
        NPC_COMPLAINT,
        DIAGNOSE_COMPLETE,
        NPC_THANKING
    }
    #endregion


    #region PUBLIC_METHODS
    /// <summary>
    /// Must run before Call. It caches the body layout and the three shared minigames, binds their
    /// completion callbacks to this instance, and hooks npcDiseaseInfo and diagnoseComplete, so the
    /// later steps only pass events to each other.
    /// </summary>
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        SetBodySymptomLayout(); //Set Body layout
        SetDiagnoseMiniGame(); // Set minigame Component

        analog = ControllerManager.GET_CONTROLLER.Rotate; // Set input
        complaintList = new List<string>(); // Init complaintList

        npcDiseaseInfo.OnDiseaseUpdate = NpcDiseaseUpdate; // Disease update Event
        diagnoseComplete.OnAnimComplete = TreatmentAnimComplete;
    }

    /// <summary>
    /// SetDiagnose runs before base.Call so that npcDiseaseData and the NPC references are filled
    /// before the screen is shown, since SHOW_UI reads the disease state.
    /// </summary>
    public void Call(NPCDatas _npcData)
    {
        SetDiagnose(_npcData);
        diagnoseMagnifier.Reset();
        base.Call(true);
    }

    /// <summary>
    /// Picks the entry point from the disease state. DIAGNOSE_NEEDED plays the complaints first,
    /// MEDICINE_NEEDED goes straight to the body view, and any other state shows only the base UI
    /// with the HUD hidden.
    /// </summary>
    protected override void SHOW_UI()
    {
        base.SHOW_UI();
        UIManager.GAME_HUD.ForceHide();

        if (npcDiseaseData.diseaseState == DiseaseEnum.DiseaseState.DIAGNOSE_NEEDED)
        {
            // NextComplaint stays bound to the bubble until RemoveTreatmentComplete rebinds it to
            // TreatmentComplete.
            npcBubbleText.OnTextComplete = NextComplaint;
            SetComplainList();
            NpcStartComplaining();
        }
        else if (npcDiseaseData.diseaseState == DiseaseEnum.DiseaseState.MEDICINE_NEEDED)
        {
            StartCheckingNPCBody();
        }
    }

    /// <summary>
    /// Normal close path: restores the HUD, town music, the player's interaction and game controls.
    /// RemoveByEvent is the other close path and does not restore the last two.
    /// </summary>
    protected override void Remove()
    {
        base.Remove();
        UIManager.GAME_HUD.ForceShow();

        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_TOWN, -1);

        PlayerCharacter _pc = World.GET_PLAYER as PlayerCharacter;
        if (_pc != null)
        {
            _pc.characterInteractible.SetActiveInteractible(true);
        }

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
    }

    /// <summary>
    /// Switches to the puzzle music at full volume; both close paths switch back to town music.
    /// </summary>
    void SetDiagnose(NPCDatas _npcData)
    {
        // MUSIC
        Chemist_BGM.SET_VOLUME_BGM_MAIN(1f);
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_PUZZLE, -1);

        // VARIABLE DECLARATION
        npc = NPCManager.GET_NPC(_npcData.GetNpcID);
        npcData = _npcData;
        npcDiseaseData = DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(npcData.GetNpcID);
        npcBubbleText = npc.GetNpcBubbleText;
        npcDiseaseInfo.Set(npcDiseaseData, npc.GetNpcID);
        diagnoseMagnifier.SetDefault();

        // Starts fully transparent so that StartCheckingNPCBody can fade it in from 0; the body
        // layout stays hidden until that fade completes.
        Color _color = blackscreen.color;
        _color.a = 0f;
        blackscreen.color = _color;
        HideLayout((int)DiagnoseState.BODY);
    }

    void SetComplainList()
    {
        complaintCnt = 0;
        complaintList.Clear();
        complaintList = npcDiseaseData.GetDiseaseComplain;

        bodySymptomLayout.SetSymptomPoint(npcDiseaseData);
    }
    void NpcStartComplaining()
    {
        diagnoseState = DiagnoseState.NPC_COMPLAINT;
        // Reads index 0 without a count check, so the disease must have at least one complaint;
        // NextComplaint shows the lines after it.
        npcBubbleText.Call(complaintList[0]);

        if (!ChemistEventManager.ON_EVENT)
        {
            npc.PlayAnimation(GlobalEnum.TypeAnimation.SleepOpen);
        }
    }
    void NextComplaint(object s, EventArgs e)
    {
        // Runs each time the bubble finishes a line. With 3 complaints, the first two completions
        // raise complaintCnt to 1 and 2 and show those lines; the third (count 3) hides the bubble
        // and opens the body view.
        complaintCnt += 1;

        if (complaintCnt < complaintList.Count)
        {
            npcBubbleText.Call(complaintList[complaintCnt]);
        }
        else
        {
            npcBubbleText.Hide(false);
            StartCheckingNPCBody();
        }
    }

    void StartCheckingNPCBody()
    {
        // Input stays off through the fade and the slide; OnBodyInComplete re-enables it after the
        // body has slid in.
        DisableControl();

        diagnoseState = DiagnoseState.BODY;
        bodySymptomLayout.SetSymptomPoint(npcDiseaseData);

        LeanTween.value(0f, 0.5f, 0.2f)
                 .setOnUpdate((float _a) =>
                 {
                     Color _color = blackscreen.color;
                     _color.a = _a;
                     blackscreen.color = _color;
                 })
                 .setOnComplete(() =>
                 {
                     ShowLayout((int)DiagnoseState.BODY);
                     ChangeLayout((int)DiagnoseState.BODY);
                     // Setting MEDICINE_NEEDED here means a later Call skips the complaints and
                     // SHOW_UI comes straight to this method.
                     npcDiseaseData.diseaseState = DiseaseEnum.DiseaseState.MEDICINE_NEEDED;
                     bodySymptomLayout.SlideBodyIn();
                     JournalNotificationManager.ADD_NOTIFICATION(npcDiseaseData);
                 });
    }

    #endregion

    #region BODY_SYMPTOM_LOGIC
    /// <summary>
    /// Every button starts inactive and hidden, and each one's FX-complete event goes to
    /// DiagnoseSymptomComplete. The loops pass (column, row) to GetButtonByPosition.
    /// </summary>
    void SetBodySymptomLayout()
    {
        // BODY
        bodySymptomLayout = GetLayoutByID((int)DiagnoseState.BODY) as BodySymptomsLayout;

        for (int i = 0; i < bodySymptomLayout.col; i++)
        {
            for (int j = 0; j < bodySymptomLayout.row; j++)
            {
                SymptomPointButton _button = bodySymptomLayout.GetButtonByPosition(i, j) as SymptomPointButton;

                _button.buttonActive = false;
                _button.gameObject.SetActive(false);
                _button.OnDiagnoseFXComplete = DiagnoseSymptomComplete;
            }
        }

        bodySymptomLayout.OnBodyInComplete = OnBodyInComplete;
        bodySymptomLayout.OnZoomInComplete = OnZoomInComplete;
        bodySymptomLayout.OnZoomOutComplete = OnZoomOutComplete;
    }
    /// <summary>
    /// Routes an X press by the point's state. SICK points get a potion, DIAGNOSE points start the
    /// minigame, and any other state is ignored. The selection is stored before the data null
    /// check, so it changes even when nothing else happens.
    /// </summary>
    void SelectSymptomPoint(SymptomPointButton _symptomPoint)
    {
        if (_symptomPoint == null)
        {
            // Nullcheck
            return;
        }
        else
        {
            selectedSymptomPoint = _symptomPoint;
        }


        SymptomPointData symptomPointDataCheck = selectedSymptomPoint.symptomPointData;

        /* CHECK FOR NULL DATA */
        if (symptomPointDataCheck == null)
        {
            return;
        }

        /*
         ||  APPLY POTION TO UNCURED SYMPTOM  ||
         */
        if (symptomPointDataCheck.symptomState == DiseaseEnum.SymptomState.SICK)
        {
            ApplyPotionToSymptomPoint();
        }
        /*
          ||  START DIAGNOSE UNDIAGNOSED SYMPTOM  ||
          */
        else if (symptomPointDataCheck.symptomState == DiseaseEnum.SymptomState.DIAGNOSE)
        {
            DiagnoseSymptomPoint();
        }
    }
    /// <summary>
    /// Square-button path that diagnoses a point by spending one serum instead of playing the
    /// minigame. The serum is checked before the point's state. A missing serum plays the error
    /// sound even on a point that is not awaiting diagnosis, while a held serum on such a point
    /// does nothing.
    /// </summary>
    void SkipSymptomDiagnose(SymptomPointButton _symptomPoint)
    {
        if (_symptomPoint == null) // Nullcheck
        {
            return;
        }
        else
        {
            selectedSymptomPoint = _symptomPoint;
        }

        SymptomPointData symptomPointDataCheck = selectedSymptomPoint.symptomPointData;

        /* CHECK FOR NULL DATA */
        if (symptomPointDataCheck == null)
        {
            return;
        }

        SymptomDataSO _symptomData = DiseaseDataManager.GET_SYMPTOM_DATA_BY_ID(symptomPointDataCheck.symptomID);

        int _checkItem = 0;
        // Symptom difficulties other than B, C or D map to EMPTY and are refused with the error
        // sound.
        ItemEnum.ItemID _id = GetDiagnosePotionID(_symptomData.GetSymptomDifficulty);
        if (_id != ItemEnum.ItemID.EMPTY)
        {
            _checkItem = PlayerData.GetTotalItem(_id);
        }
        else { Chemist_SFX.PLAY_SFX_UI(errorSFX); return; }

        if (_checkItem <= 0) // if player item is 0, reject function
        {
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
            return;
        }

        /*
          ||  START DIAGNOSE UNDIAGNOSED SYMPTOM  ||
          */
        if (symptomPointDataCheck.symptomState == DiseaseEnum.SymptomState.DIAGNOSE)
        {
            Chemist_SFX.PLAY_SFX_UI(serumUsedSFX);
            PlayerData.RemoveItem(_id, 1);

            DisableControl();
            diagnoseMagnifier.Hide();
            selectedSymptomPoint.OnDiagnoseSuccess();
            // The two-second wait lets the point's success effect play before the satisfaction
            // change and the magnifier refresh; input returns only afterwards. The 10 passed here
            // is the same value a successful minigame produces.
            LeanTween.value(0f, 1f, 2f).setOnComplete(() => 
            {
                npcDiseaseInfo.SetSatisfactionLevel(10);
                diagnoseMagnifier.SymptomInfoUpdate();

                EnableControl();
            });
        }
    }
    /// <summary>
    /// Maps difficulty B, C and D to serums 01, 02 and 03. The checks are independent but at most
    /// one can match, and any other difficulty gives EMPTY.
    /// </summary>
    ItemEnum.ItemID GetDiagnosePotionID(DiseaseEnum.SymptomDifficulty _diff)
    {
        ItemEnum.ItemID _id = ItemEnum.ItemID.EMPTY;

        if (_diff == DiseaseEnum.SymptomDifficulty.B)
        {
            _id = ItemEnum.ItemID.POTION_SERUM_01;
        }
        if (_diff == DiseaseEnum.SymptomDifficulty.C)
        {
            _id = ItemEnum.ItemID.POTION_SERUM_02;
        }
        if (_diff == DiseaseEnum.SymptomDifficulty.D)
        {
            _id = ItemEnum.ItemID.POTION_SERUM_03;
        }

        return _id;
    }
    /// <summary>
    /// Hides the cursor, info and magnifier so the zoom shows only the body. The 0.2 s tween serves
    /// only as a delay before ZoomIn, whose completion reaches OnZoomInComplete and then the
    /// minigame.
    /// </summary>
    void DiagnoseSymptomPoint()
    {
        DisableControl();
        bodySymptomLayout.HideCursor();
        npcDiseaseInfo.Hide();
        diagnoseMagnifier.Hide();

        Chemist_SFX.PLAY_SFX_UI(symptomSelectSFX);

        LeanTween.value(1f, 0f, .2f).setOnComplete(() =>
        {
            bodySymptomLayout.ZoomIn(selectedSymptomPoint.transform.localPosition);
        });
    }
    void ApplyPotionToSymptomPoint()
    {
        SymptomPointData _data = selectedSymptomPoint.symptomPointData;

        // potionID is converted to ItemID by name, so its text must match an ItemID member name
        // exactly; Enum.Parse throws otherwise.
        ItemEnum.ItemID _itemID = (ItemEnum.ItemID)System.Enum.Parse(typeof(ItemEnum.ItemID), _data.potionID.ToString());
        ItemData _item = PlayerData.GetItemDataFromInventory(_itemID);

        if (_item.itemID != ItemEnum.ItemID.EMPTY && _item.itemQty > 0)
        {
            // Nothing in this method re-enables input. The data is cured at once, while the info
            // panel's cure waits 1.5 s for the heal effect; EnableControl then comes from
            // NpcDiseaseUpdate, bound to npcDiseaseInfo.OnDiseaseUpdate.
            DisableControl();

            PlayerData.UseItem(_itemID);
            npcDiseaseData.CureSymptomPoint(_data);
            Chemist_SFX.PLAY_SFX_UI(symptomHealSFX);
            selectedSymptomPoint.OnPotionApply();

            LeanTween.value(0f, 1f, 1.5f).setOnComplete(() =>
            {
                npcDiseaseInfo.CureSymptom(_data);
            });
        }
        else
        {
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
        }
    }

    /// <summary>
    /// Timed sequence: the panels hide at about 1.1 s and the completion banner appears at about
    /// 1.6 s (delay plus 0.1 s tween). Input stays off until diagnoseComplete's OnAnimComplete
    /// reaches TreatmentAnimComplete, and the next X press then runs RemoveTreatmentComplete.
    /// </summary>
    void TreatmentCompleteNotification()
    {
        DisableControl();
        diagnoseState = DiagnoseState.DIAGNOSE_COMPLETE;

        LeanTween.value(0f, 1f, 0.1f).setDelay(1f)
                 .setOnComplete(() =>
                 {
                     bodySymptomLayout.gameObject.SetActive(false);
                     npcDiseaseInfo.gameObject.SetActive(false);
                     diagnoseMagnifier.gameObject.SetActive(false);
                 });

        // Falls back to NONE when no NPC is set, as on the Test path.
        NPCEnum.NpcID _id = NPCEnum.NpcID.NONE;
        if (npc != null)
        {
            _id = npc.GetNpcID;
        }

        LeanTween.value(0f, 1f, 0.1f).setDelay(1.5f)
                 .setOnComplete(() =>
                 {
                     diagnoseComplete.Call(FungsiJagat.GetLocalizeText("UI/UI_DIAGNOSE_CURE_SUCCESS"), _id, npcDiseaseData.GetSPPercentage);
                 });
    }

    void TreatmentAnimComplete(object s, EventArgs e)
    {
        EnableControl();
    }
    /// <summary>
    /// Undoes the 0.5 dim, then picks the NPC's closing dialog by satisfaction percentage and
    /// places the bubble at the NPC's normalized screen position. When that text finishes,
    /// TreatmentComplete runs.
    /// </summary>
    void RemoveTreatmentComplete()
    {
        DisableControl();
        diagnoseState = DiagnoseState.NPC_THANKING;

        diagnoseComplete.gameObject.SetActive(false);

        LeanTween.value(0.5f, 0f, 0.2f)
                 .setOnUpdate((float _a) =>
                 {
                     Color _color = blackscreen.color;
                     _color.a = _a;
                     blackscreen.color = _color;
                 })
                 .setOnComplete(() =>
                 {
                     EnableControl();

                     float _percentage = npcDiseaseInfo.GetSatisfactionPercentage;
                     dialogData = npcData.GetDiagnoseComplete(_percentage);

                     Vector3 _speechBubblePos = World.GET_OBJ_NORMALIZE_POSITION(NPCManager.GET_NPC(npcData.GetNpcID).gameObject);

                     npcBubbleText.OnTextComplete = TreatmentComplete;
                     npcBubbleText.Call(dialogData, _speechBubblePos.x);

                     if (!ChemistEventManager.ON_EVENT)
                     {
                         npc.PlayAnimation(GlobalEnum.TypeAnimation.SleepOpen);
                     }
                 });
    }
    #endregion

    #region EVENT
    /// <summary>
    /// Runs after SlideBodyIn finishes. The magnifier gets only the active symptom points, and
    /// input returns half a second later together with the diagnose tutorial.
    /// </summary>
    void OnBodyInComplete(object s, EventArgs e)
    {
        npcDiseaseInfo.Show();
        diagnoseMagnifier.Show(false);
        diagnoseMagnifier.AssignSymptomList(bodySymptomLayout.GetActiveSymptomPoint);

        LeanTween.value(0f, 1f, .5f).setOnComplete(() => 
        {
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.DIAGNOSE);
            EnableControl();
        });
    }
    /// <summary>
    /// ZoomIn completion: restores full body alpha and starts the minigame for
    /// selectedSymptomPoint.
    /// </summary>
    void OnZoomInComplete(object s, EventArgs e)
    {
        bodySymptomLayout.SetBodyAlpha(1f);
        CallMiniGame();
    }
    /// <summary>
    /// Runs on zoom-out after a minigame, with each tween completing after its delay plus its
    /// duration. The satisfaction change by diagnoseScore lands at 1 s. On success,
    /// OnDiagnoseComplete fires at 2 s, the magnifier refreshes at 2.5 s and input returns at 3.7
    /// s. On failure, the magnifier is shown again at 1.5 s and input returns at 2.7 s.
    /// </summary>
    void OnZoomOutComplete(object s, EventArgs e)
    {
        currentActiveLayout.SetLegend();

        float _timeTemp = 0f;
        LeanTween.value(0f, 1f, 0.2f).setOnUpdate((float _a) => 
        {
            bodySymptomLayout.SetSymptomPointAlpha(_a);
            npcDiseaseInfo.Show();
        });

        LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
        {
            npcDiseaseInfo.SetSatisfactionLevel(diagnoseScore);
        });

        if (diagnoseSuccess)
        {
            selectedSymptomPoint.OnDiagnoseSuccess();
            _timeTemp = 1f;

            // A subscriber here closes the screen through RemoveByEvent and is cleared after its
            // first call, so it fires for a single successful diagnosis.
            if (OnDiagnoseComplete != null)
            {
                LeanTween.value(0f, 1f, 1f).setDelay(_timeTemp).setOnComplete(() => 
                {
                    RemoveByEvent();
                    OnDiagnoseComplete(this, EventArgs.Empty);
                    OnDiagnoseComplete = null;
                });
            }
        }

        LeanTween.value(0f, 1f, 1f).setDelay(_timeTemp + 0.5f).setOnComplete(() => 
        {
            if (diagnoseSuccess)
            {
                diagnoseMagnifier.SymptomInfoUpdate();
            }
            else
            {
                diagnoseMagnifier.Show(true);
            }

            LeanTween.value(0f, 1f, 1f).setDelay(0.2f).setOnComplete(() =>
            {
                EnableControl();
            });
        });
    }

    /// <summary>
    /// Final step after the closing text. Until intro event 04 is completed, the disease is cured
    /// and the event plays with no item or gold. With an OnTreatmentComplete subscriber, the
    /// handler runs once and the player gets the gift and a fixed 300 gold. Otherwise the disease
    /// is cured and trust, the gift and a scaled gold reward are granted.
    /// </summary>
    void TreatmentComplete(object s, EventArgs e)
    {
        ItemData _item = new ItemData();
        _item.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(ItemEnum.ItemID.GIFT_MOON_CLOVE));
        _item.itemQty = 1;

        DisableControl();
        npcBubbleText.Hide(false);

        if (ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04) != EventState.COMPLETED)
        {
            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                if (npcDiseaseData != null)
                {
                    DiseaseDataManager.DISEASE_CURE(npcDiseaseData);
                }

                Remove();
                DisableControl();
                ChemistEventManager.PLAY_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04);
            });
        }
        else
        {
            if (OnTreatmentComplete != null)
            {
                RemoveByEvent();
                OnTreatmentComplete(this, EventArgs.Empty);
                OnTreatmentComplete = null;
                PlayerData.AddItem(_item, true);
                PlayerData.AddGold(300, true);
            }
            else
            {
                if (npcDiseaseData != null)
                {
                    DiseaseDataManager.DISEASE_CURE(npcDiseaseData);
                }

                PlayerData.TrustUp(ReputationManager.NPC_CURE_TRUST_REWARD, false);
                PlayerData.AddItem(_item, true);
                // Gold is round((MIN_REWARD + GetRewardDiff × clamped SP%) / 100 × GetGold()).
                // With MIN_REWARD 50, a diff of 50 and SP 0.6 the percent is 80, so a disease
                // worth 200 gold pays 160. SP above 1 is capped at MIN_REWARD + diff percent.
                PlayerData.AddGold(Mathf.RoundToInt(((float)(diagnoseRewardSetting.MIN_REWARD + diagnoseRewardSetting.GetRewardDiff * Mathf.Clamp(npcDiseaseData.GetSPPercentage, 0f, 1f)) / 100f) * (float)npcDiseaseData.GetGold()), true);

                LeanTween.value(0f, 1f, 0.2f).setOnComplete(() =>
                {
                    // Calls the base handler directly, bypassing this class's OnCircleButtonPress
                    // checks on event and state.
                    base.OnCircleButtonPress();
                });
            }
        }
    }

    /// <summary>
    /// Bound to every symptom button's FX-complete event. It records the diagnosis for
    /// selectedSymptomPoint, not for the sender, and hands UI input back to this screen.
    /// </summary>
    void DiagnoseSymptomComplete(object s, EventArgs e)
    {
        SymptomPointData _cachedValue = selectedSymptomPoint.symptomPointData;
        npcDiseaseData.DiagnoseSymptomPoint(_cachedValue);

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.UI, this);
    }
    #endregion

    #region MINIGAME_LOGIC
    /// <summary>
    /// The three minigames are shared UI instances, and all of them report back to
    /// OnMiniGameComplete in this class.
    /// </summary>
    void SetDiagnoseMiniGame()
    {
        diagnoseRhythmGame = UIManager.DIAGNOSE_RHYTHM_GAME;
        diagnoseMemoryGame = UIManager.DIAGNOSE_MEMORY_GAME;
        diagnoseDodgeGame = UIManager.DIAGNOSE_DODGE_GAME;

        diagnoseRhythmGame.OnMiniGameComplete = OnMiniGameComplete;
        diagnoseMemoryGame.OnMiniGameComplete = OnMiniGameComplete;
        diagnoseDodgeGame.OnMiniGameComplete = OnMiniGameComplete;
    }

    void CallMiniGame()
    {
        SymptomPointData _data = selectedSymptomPoint.symptomPointData;

        // SEQUENCE reuses the rhythm game, and an ID not listed starts no minigame.
        switch (_data.miniGameID)
        {
            case MiniGameEnum.MiniGameID.RHYTHM:
                diagnoseRhythmGame.Call(_data.symptomDifficulty);
                break;

            case MiniGameEnum.MiniGameID.MEMORY:
                diagnoseMemoryGame.Call(_data.symptomDifficulty);
                break;

            case MiniGameEnum.MiniGameID.SEQUENCE:
                diagnoseRhythmGame.Call(_data.symptomDifficulty);
                break;

            case MiniGameEnum.MiniGameID.DODGE:
                diagnoseDodgeGame.Call(_data.symptomDifficulty);
                break;
        }

        UIManager.CHEMIST_LEGEND.Hide();
    }

    /// <summary>
    /// The minigame passes its result boxed as the sender. Both success grades score 10 and FAIL
    /// scores -10; any other value keeps the previous score and flag. ZoomOut then leads to
    /// OnZoomOutComplete, which applies them.
    /// </summary>
    void OnMiniGameComplete(object s, EventArgs e)
    {
        DiseaseEnum.DiagnoseScore cacheResult = (DiseaseEnum.DiagnoseScore)s;

        switch (cacheResult)
        {
            case DiseaseEnum.DiagnoseScore.FAIL:
                diagnoseScore = -10;
                diagnoseSuccess = false;
                break;

            case DiseaseEnum.DiagnoseScore.SUCCESS:
                diagnoseScore = 10;
                diagnoseSuccess = true;
                break;

            case DiseaseEnum.DiagnoseScore.GREAT_SUCCESS:
                diagnoseScore = 10;
                diagnoseSuccess = true;
                break;
        }

        bodySymptomLayout.ZoomOut();
    }
    #endregion

    /// <summary>
    /// npcDiseaseInfo reports through the sender as a boxed bool. True starts the completion
    /// sequence; false only gives input back.
    /// </summary>
    void NpcDiseaseUpdate(object s, EventArgs e)
    {
        bool _state = (bool)s;

        if (_state)
        {
            TreatmentCompleteNotification();
        }
        else
        {
            EnableControl();
        }
    }

    #region DEBUG
    /// <summary>
    /// Closes without base.Remove: it moves the UI off-screen, deactivates it, drops it from the
    /// active pool and the blackscreen, and raises OnRemove once. Unlike Remove, it puts the HUD in
    /// blackbar mode and does not switch control back to GAME or re-enable player interaction.
    /// </summary>
    public void RemoveByEvent()
    {
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_TOWN, -1);

        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        _active = false;
        _canInput = false;

        gameObject.SetActive(false);

        if (UIManager.CHECK_UI_FROM_ACTIVE_POOL(this))
        {
            UIManager.REMOVE_ACTIVE_UI(this);
        }

        if (useBlackscreen)
        {
            UIManager.UI_BLACKSCREEN.Remove();
        }

        if (OnRemove != null)
        {
            OnRemove(this, EventArgs.Empty);
            OnRemove = null;
        }

        UIManager.GAME_HUD.ForceBlackbar();
    }

    /// <summary>
    /// The grid steps _x and _y are ignored. The magnifier moves by the Rotate stick vector, and
    /// only in BODY state.
    /// </summary>
    public override void Navigate(int _x, int _y)
    {
        if (npcDiseaseData == null)
            return;

        switch (diagnoseState)
        {
            case DiagnoseState.BODY:

                diagnoseMagnifier.Move(analog.Vector);

                break;
        }
    }

    /// <summary>
    /// X skips text in the two bubble states, selects the point under the magnifier in BODY, and
    /// dismisses the completion banner in DIAGNOSE_COMPLETE.
    /// </summary>
    public override void OnXButtonPress()
    {
        switch (diagnoseState)
        {
            case DiagnoseState.NPC_COMPLAINT:

                npcBubbleText.Skip();

                break;

            case DiagnoseState.BODY:
                SymptomPointButton _symptom = diagnoseMagnifier.GetCurrentSymptomPoint;

                if (_symptom != null)
                {
                    SelectSymptomPoint(_symptom);
                }

                break;

            case DiagnoseState.DIAGNOSE_COMPLETE:
                RemoveTreatmentComplete();

                break;

            case DiagnoseState.NPC_THANKING:
                npcBubbleText.Skip();

                break;
        }
    }

    /// <summary>
    /// Closing is refused during events and allowed only in BODY once the disease is marked
    /// MEDICINE_NEEDED, which happens after the complaints have been heard.
    /// </summary>
    public override void OnCircleButtonPress()
    {
        if (ChemistEventManager.ON_EVENT)
        {
            return;
        }

        if (diagnoseState == DiagnoseState.BODY && npcDiseaseData.diseaseState == DiseaseEnum.DiseaseState.MEDICINE_NEEDED)
        {
            base.OnCircleButtonPress();

            if (npc != null && !ChemistEventManager.ON_EVENT)
            {
                npc.PlayAnimation(GlobalEnum.TypeAnimation.SleepIdle);
            }
        }
    }

    public override void OnSquareButtonPress()
    {
        switch (diagnoseState)
        {
            case DiagnoseState.BODY:
                SkipSymptomDiagnose(diagnoseMagnifier.GetCurrentSymptomPoint);

                break;
        }
    }

    public override void OnSelectButtonPress()
    {
    }

    /// <summary>
    /// Keeps diagnoseState in step with the layout just shown by casting the layout ID into
    /// DiagnoseState.
    /// </summary>
    protected override void ChangeLayout(int _id)
    {
        base.ChangeLayout(_id);

        diagnoseState = (DiagnoseState)_id;
    }
    #endregion

    #region TEST
    /// <summary>
    /// Debug entry for a generated disease with no NPC, so npc, npcData and npcBubbleText keep
    /// earlier values or stay null; MEDICINE_NEEDED sends SHOW_UI straight to the body view.
    /// </summary>
    public void Test()
    {
        npcDiseaseData = DiseaseDataManager.GENERATE_DEBUG_DISEASE;
        npcDiseaseData.diseaseState = DiseaseEnum.DiseaseState.MEDICINE_NEEDED;

        npcDiseaseInfo.Set(npcDiseaseData, NPCEnum.NpcID.NONE);
        base.Call(true);

        // MUSIC
        Chemist_BGM.SET_VOLUME_BGM_MAIN(1f);
        Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.BGM_PUZZLE, -1);

        Color _color = blackscreen.color;
        _color.a = 0f;
        blackscreen.color = _color;
        HideLayout((int)DiagnoseState.BODY);
    }

    /// <summary>
    /// Jumps straight to the completion sequence without any diagnosis or cure.
    /// </summary>
    public void TestComplete()
    {
        TreatmentCompleteNotification();
    }
    #endregion
}
