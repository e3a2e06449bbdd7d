/*
 * Quest board screen. InitChemistCustomUI caches the board layout and its info panel and hooks the
 * stamp animation. Each Call rebuilds the layout and wires every quest button, so hovering shows
 * the quest's info and executing takes an available quest. Showing the screen opens the
 * quest-board tutorial after 0.1 seconds. The stamp animation plays a sound at custom event 21. At
 * its end, the selected quest is reported, the board is rebuilt after one second, and control
 * returns after 1.5 seconds.
 */
using Cynobex.SpritedowAnimator;
using System;
using TMPro;
using UnityEngine;

public class QuestBoardUI : ChemistCustomUI
{
    #region VAR
    private const int QUEST_BOARD_LAYOUT = 0;

    private QuestBoardLayout questBoardLayout;
    private QuestBoardInfo questBoardInfo;
    private QuestData selectedQuestData;
    [SerializeField] private SpriteAnimator questStampAnim;
    [SerializeField]  private GameObject noQuestBoardObject;

    [SerializeField] private AudioEnum.SFXID questCompleteSFX;
    [SerializeField] private AudioEnum.SFXID questStampSFX;
    #endregion

    #region FUNC
    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        SetQuestBoardLayout();
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        RefreshQuestBoardLayout();
    }

    protected override void SHOW_UI()
    {
        base.SHOW_UI();
        // LeanTween.value serves as a timer here; only its completion callback matters.
        LeanTween.value(0, 1, 0.1f).setOnComplete(() => {
            UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.QUEST_BOARD);
        });
    }

    private void SetQuestBoardLayout()
    {
        questBoardLayout = (QuestBoardLayout)GetLayoutByID(QUEST_BOARD_LAYOUT);
        questBoardInfo = (QuestBoardInfo)questBoardLayout.GetJournalInfo;

        // Listeners are added once at init, so repeated Calls do not stack duplicate callbacks.
        questStampAnim.AddCustomEvent(21).AddListener(PlayStampSFX);
        questStampAnim.AddCustomEventAtEnd().AddListener(GetReward);
        questStampAnim.gameObject.SetActive(false);
    }

    private void PlayStampSFX(BaseAnimator arg)
    {
        Chemist_SFX.PLAY_SFX_UI(questStampSFX);
    }

    private void RefreshQuestBoardLayout()
    {
        questBoardLayout.RefreshJournalLayout();

        // Must follow RefreshJournalLayout, which sets row and creates the buttons wired here.
        for (var i = 0; i < questBoardLayout.row; i++)
        {
            JournalListButton listBtn = (JournalListButton)questBoardLayout.GetButtonByPosition(0, i);

            QuestData data = questBoardInfo.GetQuestBoardData(i);
           
            // Handlers are assigned rather than added, so each refresh replaces the previous
            // handlers instead of stacking them.
            listBtn.OnButtonHovered = this.DisplayInfo;
            listBtn.OnButtonExecuted = this.OnQuestSelect;
            listBtn.buttonTxt.text = data.GetQuestName;
            
            
        }
        questStampAnim.gameObject.SetActive(false);
        
        // An empty board hides the layout and shows the no-quest placeholder instead.
        if (questBoardLayout.row <= 0)
        {
            HideLayout(-1);
            noQuestBoardObject.SetActive(true);
        }
        else
        {
            ShowLayout(-1);
            noQuestBoardObject.SetActive(false);
        }
    }

    private void DisplayInfo(object sender, EventArgs e)
    {
        JournalListButton listBtn = (JournalListButton)sender;
        questBoardInfo.Set(listBtn.listID);

    }

    private void OnQuestSelect(object sender, EventArgs e)
    {
        JournalListButton listBtn = (JournalListButton)sender;
        QuestData data = questBoardInfo.GetQuestBoardData(listBtn.listID);

        // Only AVAILABLE quests are acted on. TAKEN and COMPLETE return early, and FULFILL passes
        // through with nothing done.
        if (data.GetQuestState == QuestEnum.QuestState.TAKEN || data.GetQuestState == QuestEnum.QuestState.COMPLETE)
            return;

        if (data.GetQuestState == QuestEnum.QuestState.AVAILABLE)
        {
            QuestDataManager.ASSIGN_QUEST_TO_PLAYER(data);

            questBoardLayout.RefreshQuestState();

            //REFRESH STATUS TEXT IN INFO PANEL
            questBoardLayout.RefreshQuestState(listBtn.listID);
        }
    }

    /// <summary>
    /// Runs at the end of the stamp animation. The list is rebuilt one second later, and control is
    /// re-enabled at 1.5 seconds.
    /// </summary>
    private void GetReward(BaseAnimator arg)
    {
        QuestDataManager.REPORT_QUEST(selectedQuestData);
        LeanTween.value(0, 1, 1).setOnComplete(() => {
            questBoardLayout.RefreshQuestState();
            RefreshQuestBoardLayout();
        });

        LeanTween.value(0, 1, 1.5f).setOnComplete(() => {
            EnableControl();
        });
    }

    /// <summary>
    /// Every page direction maps to the single quest board layout.
    /// </summary>
    public override void ChangeUIPage(int _pageDir)
    {
        ChangeLayout(QUEST_BOARD_LAYOUT);

    }
    #endregion
}
