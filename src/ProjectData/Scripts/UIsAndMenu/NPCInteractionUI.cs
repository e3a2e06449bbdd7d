/*
 * Runs the menu opened when the player interacts with an NPC. Init places the menu above the NPC,
 * pauses the world and builds the buttons; each button press is routed to Talk, Gift, Quest,
 * Confess, Date or Leave. Dialog lines advance one at a time through NextDialog, which each
 * finished bubble calls again, and EndDialog either raises friendship points, with fpLevelInfo
 * calling back to rebuild the menu, or rebuilds it directly. interactionUIState decides what the
 * circle and X buttons do at each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NpcInteractionUI : ChemistCustomUI {
    private const int INTERACTION_Y_OFFSET = 110;

    private enum InteractionUIState {
        NONE,
        ON_INTERACTION_SELECTION,
        ON_DIALOG,
        ROMANCE_CONFIRMATION
    }

    public static event Action<NPCEnum.NpcID> eventTalkQuestEnd;

    private BubbleText currentActiveBubbleText;
    private NPCDatas npcData;
    private NPCEnum.NpcID currentNpcID;
    private bool isCurrentNpcSick;
    public bool isEndTalkQuest = false;
    private InteractionUIState interactionUIState;
    /// <summary>
    /// Index of the current line in dialogDataList; it must be -1 before a dialog starts, because
    /// NextDialog increments before reading, and RefreshInteractionUI resets it.
    /// </summary>
    private int dialogID;
    private int dialogCnt;
    private List<DialogData> dialogDataList;
    private bool isAngryDialog;
    /// <summary>
    /// Set when an interaction starts and read by EndDialog to decide whether points are added.
    /// </summary>
    private NPCEnum.FPIncreaseType fpIncreaseType;
    /// <summary>
    /// NPCs frozen for this conversation, kept so ResumeAllRelatedNpc can release them.
    /// </summary>
    private List<NPCEnum.NpcID> relatedNpcList;

    private InteractionLayout interactionLayout;
    private List<QuestData> questDataList;
    [SerializeField]
    private FPLevelInfo fpLevelInfo;

    private HUD _hud;

    public override void InitChemistCustomUI() {
        base.InitChemistCustomUI();

        interactionLayout = (InteractionLayout)GetLayoutByID(0);

        for (int i = 0; i < interactionLayout.col; i++) {
            interactionLayout.GetButtonPool[i, 0].OnButtonExecuted += OnInteractionButtonPress;
        }

        fpLevelInfo.OnBarFillComplete = FPUpdateComplete;

        _hud = UIManager.GAME_HUD;
    }

    public void Init(NPCDatas _data, bool _withSFX = true) {
        Call(false);

        npcData = _data;
        currentNpcID = _data.GetNpcID;
        isCurrentNpcSick = _data.GetHealthData.isSick;

        // The menu is placed 110 units above the NPC and 10 units nearer on z.
        Vector3 _newLocalPos = NPCManager.GET_NPC(currentNpcID).transform.localPosition;
        _newLocalPos.y += INTERACTION_Y_OFFSET;
        _newLocalPos.z -= 10f;
        transform.localPosition = _newLocalPos;
        // Must run before StopAllRelatedNpc, which reads the dialogDataList this sets.
        RefreshInteractionUI();

        gameObject.SetActive(true);
        ShowLayout(0);
        HideLayout(1);

        showLayout = true;

        StopAllRelatedNpc();

        // World stays paused and the player's interaction off until OnCircleButtonPress closes the
        // menu.
        World.PAUSE = true;
        ((PlayerCharacter)World.GET_PLAYER).characterInteractible.SetActiveInteractible(false);
        _hud.ForceHide();
        EnableControl();

        if (_withSFX) Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_PopUp_Page);
    }

    protected override void Remove() {
        base.Remove();
        _hud.ForceShow();
    }

    public void RefreshInteractionUI() {
        bool _canConfess = false;
        bool _canDate = false;

        ShowLayout(0);
        interactionUIState = InteractionUIState.ON_INTERACTION_SELECTION;

        List<InteractionEnum.NpcInteractionType> _interactionTypes = new List<InteractionEnum.NpcInteractionType>();
        _interactionTypes.Add(InteractionEnum.NpcInteractionType.TALK);
        _interactionTypes.Add(InteractionEnum.NpcInteractionType.GIFT);

        questDataList = QuestDataManager.GET_NPC_DELIVERY_QUEST(currentNpcID);
        if (questDataList.Count > 0) _interactionTypes.Add(InteractionEnum.NpcInteractionType.QUEST);
        // Confess appears only for a dateable NPC at level 4 who has not yet confessed, and Date
        // only at level 5; Talk, Gift and Leave are always offered.
        if (npcData.isDateable && npcData.GetFPData.fpLevel == 4 && !npcData.confess) {
            _interactionTypes.Add(InteractionEnum.NpcInteractionType.CONFESS);
            _canConfess = true;
        }
        if (npcData.isDateable && npcData.GetFPData.fpLevel == 5) {
            _interactionTypes.Add(InteractionEnum.NpcInteractionType.DATE);
            _canDate = true;
        }
        _interactionTypes.Add(InteractionEnum.NpcInteractionType.LEAVE);

        interactionLayout.InitInteractionLayout(_interactionTypes);

        dialogDataList = npcData.GetDialogDataList;
        // -1 so the first NextDialog call reads entry 0.
        dialogID = -1;
        dialogCnt = dialogDataList.Count;

        ((InteractionButton)interactionLayout.GetButtonByID(0)).tick = npcData.talkedToday;

        InteractionButton _giftButton = (InteractionButton)interactionLayout.GetButtonByID(1);
        _giftButton.tick = npcData.receiveGift;
        _giftButton.SetInteractionGift(ItemEnum.ItemID.GIFT_MOON_CLOVE);

        if (_canConfess) {
            ((InteractionButton)interactionLayout.GetButtonByID(3)).SetInteractionGift(ItemEnum.ItemID.GIFT_MOON_BROOCH);
        }

        if (_canDate) {
            ((InteractionButton)interactionLayout.GetButtonByID(4)).tick = npcData.datedToday;
        }

        fpIncreaseType = NPCEnum.FPIncreaseType.NONE;

        EnableControl();
    }

    public override void OnCircleButtonPress() {
        switch (interactionUIState) {
            case InteractionUIState.NONE:
            // Closing path: unpauses the world, releases NPCs and gives interaction back to the
            // player. ON_DIALOG is not handled, so circle does nothing mid-dialog.
            case InteractionUIState.ON_INTERACTION_SELECTION:
                DisableControl();
                HideLayout(-1);

                World.PAUSE = false;
                ResumeAllRelatedNpc();

                PlayerCharacter _player = (PlayerCharacter)World.GET_PLAYER;
                _player.characterInteractible.SetActiveInteractible(true);
                _player.onInteract = false;

                base.OnCircleButtonPress();
                break;

            case InteractionUIState.ROMANCE_CONFIRMATION:
                // Backing out of the confession prompt returns to the button list without closing.
                HideLayout(1);
                ShowLayout(0);
                interactionUIState = InteractionUIState.ON_INTERACTION_SELECTION;
                break;
        }
    }

    public override void OnXButtonPress() {
        switch (interactionUIState) {
            case InteractionUIState.ON_INTERACTION_SELECTION: base.OnXButtonPress(); break;
            case InteractionUIState.ON_DIALOG: currentActiveBubbleText.Skip(); break;
            case InteractionUIState.ROMANCE_CONFIRMATION:
                // Confirming spends one brooch and plays the confession event.
                Remove();
                
                npcData.confess = true;
                PlayerData.RemoveItem(ItemEnum.ItemID.GIFT_MOON_BROOCH, 1);
                ChemistEventManager.PLAY_EVENT(ChemistEventManager.GET_NPC_CONFESS_EVENT(npcData.GetNpcID), null);
                break;
        }
    }

    private void AfterConfess(object s, EventArgs e) {
        Leave();
    }

    private void OnInteractionButtonPress(object sender, EventArgs e) {
        switch (((InteractionButton)sender).id) {
            case 0: Talk(); break;
            case 1: Gift(); break;
            case 2: Quest(); break;
            case 3: Confess(); break;
            case 4: Date(); break;
            case 5: Leave(); break;
        }
    }

    private void Talk() {
        // A sick NPC cannot be talked to; the press does nothing.
        if (isCurrentNpcSick) return;

        isAngryDialog = false;
        fpIncreaseType = NPCEnum.FPIncreaseType.TALK;
        StartDialog();
    }

    private void Gift() {
        if (PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_CLOVE) <= 0) return;

        DisableControl();
        HideLayout(-1);

        NPC _target = NPCManager.GET_NPC(npcData.GetNpcID);

        // A first gift of the day is accepted unless progress is full (>= 1) and not at max, in
        // which case it is rejected; a clove is only consumed on acceptance. Any later gift that
        // day is rejected.
        if (!npcData.receiveGift) {
            if (npcData.GetFPProgress >= 1f && !npcData.FP_MAX) {
                dialogDataList = npcData.GetGiftRejectionDialogDataList;
                fpIncreaseType = NPCEnum.FPIncreaseType.NONE;
            } else {
                dialogDataList = npcData.GetGiftDialogDataList;
                fpIncreaseType = NPCEnum.FPIncreaseType.GIFT;
                npcData.receiveGift = true;
                PlayerData.RemoveItem(ItemEnum.ItemID.GIFT_MOON_CLOVE, 1);
            }
        } else {
            dialogDataList = npcData.GetGiftRejectionDialogDataList;
            fpIncreaseType = NPCEnum.FPIncreaseType.NONE;
        }

        dialogCnt = dialogDataList.Count;

        // The 0.2 s tween only serves as a delay before the dialog starts.
        LeanTween.value(0f, 1f, .2f)
            .setOnComplete(() => {
                currentActiveBubbleText = _target.GetNpcBubbleText;
                currentActiveBubbleText.OnTextComplete = NextDialog;
                StartDialog();
                interactionUIState = InteractionUIState.ON_DIALOG;
                EnableControl();
            });
    }

    private void Quest() {
        // Leave runs first so the quest report opens with this menu already closed.
        Leave();
        UIManager.QUEST_REPORT_UI.Call(questDataList, npcData.GetNpcID);
    }

    private void Confess() {
        if (PlayerData.GetTotalItem(ItemEnum.ItemID.GIFT_MOON_BROOCH) <= 0) return;

        interactionUIState = InteractionUIState.ROMANCE_CONFIRMATION;
        HideLayout(0);
        ShowLayout(1);
    }

    private void Date() {
        NPC _target = NPCManager.GET_NPC(npcData.GetNpcID);

        // The first date of the day hands over to the date event; later attempts play the
        // rejection lines instead.
        if (!npcData.datedToday) {
            npcData.datedToday = true;
            Remove();
            ChemistEventManager.PLAY_EVENT(ChemistEventManager.GET_NPC_DATE_EVENT(npcData.GetNpcID), null);
        } else {
            dialogDataList = npcData.GetDateRejectionDialogDataList;
            dialogCnt = dialogDataList.Count;

            LeanTween.value(0f, 1f, .2f)
                .setOnComplete(() => {
                    currentActiveBubbleText = _target.GetNpcBubbleText;
                    currentActiveBubbleText.OnTextComplete = NextDialog;
                    StartDialog();
                    interactionUIState = InteractionUIState.ON_DIALOG;
                    EnableControl();
                });

            AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.DATE_NPC, 1);
        }
    }

    private void Leave() {
        // Forcing the selection state makes OnCircleButtonPress take its closing branch whatever
        // the current state.
        interactionUIState = InteractionUIState.ON_INTERACTION_SELECTION;
        OnCircleButtonPress();
    }

    public void TalkAngry(NPCDatas npc, List<DialogData> dialog = null) {
        // Opens without sound; with no dialog passed, only the normal menu is shown.
        Init(npc, false);

        if (dialog != null) {
            dialogDataList = dialog;
            dialogCnt = dialogDataList.Count;
            isAngryDialog = true;
            StartDialog();
        }
    }

    private void EndAngryDialog() {
        // NONE lets the delayed OnCircleButtonPress close the menu.
        interactionUIState = InteractionUIState.NONE;
        currentActiveBubbleText.Hide(false);
        UIManager.GAME_HUD.ForceShow();
        Invoke(nameof(OnCircleButtonPress), .1f);
    }

    private void StartDialog() {
        EnableControl();
        HideLayout(-1);
        _hud.ForceHide();
        // Cleared so NextDialog takes the first speaker's bubble as the current one.
        currentActiveBubbleText = null;
        _canNavigate = false;
        NextDialog(this, EventArgs.Empty);
        // Hooked after the first line so that each completed line calls NextDialog for the next
        // one.
        currentActiveBubbleText.OnTextComplete = NextDialog;
    }

    private void NextDialog(object sender, EventArgs e) {
        dialogID++;

        if (dialogID < dialogCnt) {
            DialogData _dialog = dialogDataList[dialogID];

            // The speaker comes from the line's npcIDString; Enum.Parse throws if it is not a
            // NpcID name.
            NPCEnum.NpcID _id = (NPCEnum.NpcID)Enum.Parse(typeof(NPCEnum.NpcID), _dialog.npcIDString);
            Vector3 _pos = World.GET_OBJ_NORMALIZE_POSITION(NPCManager.GET_NPC(_id).gameObject);

            BubbleText _bubbleText = NPCManager.GET_NPC(_id).GetNpcBubbleText;

            if (currentActiveBubbleText == null) {
                currentActiveBubbleText = _bubbleText;
            } else if(currentActiveBubbleText != _bubbleText) {
                currentActiveBubbleText.Hide(false);
                currentActiveBubbleText = _bubbleText;
            }

            currentActiveBubbleText.Call(_dialog, _pos.x);

            interactionUIState = InteractionUIState.ON_DIALOG;
        } else {
            // Past the last line, angry dialogs close the menu and others go to EndDialog.
            if (isAngryDialog) {
                EndAngryDialog();
            } else {
                EndDialog();
            }
        }
    }

    private void EndDialog() {
        DisableControl();
        currentActiveBubbleText.Hide(false);

        bool _increaseFP = false;
        // Non-dateable NPCs stop gaining points at level 3 and dateable ones at level 4; a
        // dateable NPC already at level 4 gains nothing here.
        int _maxDateLevel = 3;
        if (npcData.isDateable) _maxDateLevel = 4;

        switch (fpIncreaseType) {
            case NPCEnum.FPIncreaseType.TALK:
                // Raised for every finished talk, though points come only from the first talk of
                // the day.
                eventTalkQuestEnd?.Invoke(currentNpcID);
                if (!npcData.talkedToday) {
                    npcData.talkedToday = true;

                    if (npcData.GetFPData.fpLevel < _maxDateLevel) {
                        _increaseFP = true;
                    }
                }
                break;
            case NPCEnum.FPIncreaseType.GIFT:
                if (npcData.GetFPData.fpLevel < _maxDateLevel) {
                    _increaseFP = true;
                }
                break;
        }

        if (_increaseFP) {
            // Progress is read before and after adding points so fpLevelInfo can animate the
            // change; its completion callback, FPUpdateComplete, rebuilds the menu.
            LeanTween.value(0f, 1f, .5f).setOnComplete(() => {
                float _oriFP = npcData.GetFPProgress;
                NPCManager.AddNPCFPPoint(npcData.GetNpcID, fpIncreaseType);
                float _newFP = npcData.GetFPProgress;
                fpLevelInfo.Set(_oriFP, _newFP, npcData.GetFPData.fpLevel, fpIncreaseType);
            });
        } else {
            LeanTween.value(0f, 1f, .5f).setOnComplete(() => {
                RefreshInteractionUI();
            });
        }
    }

    private void FPUpdateComplete(object s, EventArgs e) {
        RefreshInteractionUI();
    }

    private void ResumeAllRelatedNpc() {
        NPC _mainNpc = NPCManager.GET_NPC(currentNpcID);
        // The main NPC resumes its previous activity; the others only have onInteract cleared.
        _mainNpc.ReturnLastActivity();

        if (relatedNpcList == null) return;
        for (int i = 0; i < relatedNpcList.Count; i++) {
            if (relatedNpcList[i] == currentNpcID) continue;
            NPCManager.GET_NPC(relatedNpcList[i]).onInteract = false;
        }
        relatedNpcList = null;
    }

    private void StopAllRelatedNpc() {
        if (dialogDataList == null) return;

        // One entry per dialog line, so a speaker may appear more than once; setting the flag
        // again is harmless.
        List<NPCEnum.NpcID> _relatedNpc = dialogDataList.Select(x => x.GetNpcID).ToList();
        relatedNpcList = _relatedNpc;

        for (int i = 0; i < _relatedNpc.Count; i++) {
            NPC _npc = NPCManager.GET_NPC(_relatedNpc[i]);
            _npc.onInteract = true;
        }
    }

    /// <summary>
    /// Write-only; shows or hides the interaction layout.
    /// </summary>
    public bool showLayout { set {
            if (value) {
                interactionLayout.Show();
            } else {
                interactionLayout.Hide();
            }
        }
    }
}
