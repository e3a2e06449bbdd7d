/*
 * Journal screen controller that caches nine typed journal layouts by index (quest, social,
 * potion, material, food, fish, monster, tutorial, settings) and switches among them as tabs,
 * pausing game time while open. InitChemistCustomUI caches each layout and wires its list buttons,
 * Call refreshes every layout and opens tab 0, and ChangeLayout swaps the active layout and its
 * two JournalInfo pages. Hovering a list button runs DisplayInfo, which shows that entry and can
 * play a page-flip animation whose frame events place the incoming page. Remove and the circle
 * button restore Time.timeScale to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cynobex.SpritedowAnimator;

public class JournalUI : ChemistCustomUI
{
    /// <summary>
    /// ChangeLayout casts the layout index to this enum, so Navigate's cases match index 1 for
    /// SOCIAL and index 7 for TUTORIAL.
    /// </summary>
    enum JournalID
    {
        QUEST,
        SOCIAL,
        POTION,
        ITEM, 
        FOOD,
        FISH,
        MONSTER,
        TUTORIAL,
        SETTINGS
    }

    JournalID journalID;

    [SerializeField] JournalCategoryHeader journalCategoryHeader;

    [SerializeField] SpriteAnimator journalPageAnimLTR;
    [SerializeField] SpriteAnimator journalPageAnimRTL;

    QuestJournalLayout questJournalLayout;
    SocialJournalLayout socialJournalLayout;
    MaterialJournalLayout materialJournalLayout;
    PotionJournalLayout potionJournalLayout;
    FoodJournalLayout foodJournalLayout;
    FishJournalLayout fishJournalLayout;
    MonsterJournalLayout monsterJournalLayout;
    TutorialJournalLayout tutorialJournalLayout;
    SettingsJournalLayout settingsJournalLayout;

    [SerializeField] RawImage journalPageRawImg;

    /// <summary>
    /// List ID shown by the last DisplayInfo; comparing a new ID against it picks the flip
    /// direction, and the last frame of the right-to-left flip loads it into activePage.
    /// </summary>
    int lastActiveListID;
    Vector3 flipPageRotation_1;
    Vector3 flipPageRotation_2;
    Vector3 flipPageRotation_3;

    Vector3 flipPagePosition_1;
    Vector3 flipPagePosition_2;
    Vector3 flipPagePosition_3;

    /// <summary>
    /// The two JournalInfo pages of the current layout, reassigned by ChangeLayout: activePage is
    /// the resting page and nextPage the one posed during a right-to-left flip.
    /// </summary>
    JournalInfo activePage;
    JournalInfo nextPage;

    /// <summary>
    /// Set by ChangeLayout so the first hover after a tab change shows no flip; DisplayInfo clears
    /// it again.
    /// </summary>
    bool fromAnotherLayout;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        journalCategoryHeader.Init();
        // Each Set call takes a layout at a fixed index from 0 to 8 and casts it to its class, so
        // the layout order must match these casts or the cast throws.
        SetQuestListLayout();
        SetSocialJournalLayout();
        SetPotionJournalLayout();
        SetMaterialJournalLayout();
        SetFoodJournalLayout();
        SetFishJournalLayout();
        SetMonsterJournalLayout();
        SetTutorialJournalLayout();
        SetSettingsJournalLayout();

        journalID = JournalID.QUEST;

        // Frames 1 to 5 of the right-to-left flip call ShowFlippingPageContent, which poses the
        // incoming page frame by frame.
        journalPageAnimRTL.AddCustomEvent(1).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(2).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(3).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(4).AddListener(ShowFlippingPageContent);
        journalPageAnimRTL.AddCustomEvent(5).AddListener(ShowFlippingPageContent);

        //temp vector
        flipPageRotation_1 = new Vector3(10, -45, -10);
        // Rotations for flip steps 1 to 3, easing from a strong tilt to no rotation at step 3.
        flipPageRotation_2 = new Vector3(9.5f, -10, -2);
        flipPageRotation_3 = new Vector3(0, 0, 0);

        // Parent positions paired with those rotations; z stays at -51 in all three steps while x
        // and y shrink toward zero.
        flipPagePosition_1 = new Vector3(60f, 40, -51f);
        flipPagePosition_2 = new Vector3(3, 15, -51);
        flipPagePosition_3 = new Vector3(0, 0, -51);
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        // Every layout is hidden and refreshed before tab 0 opens, so the lists reflect data
        // changed since the journal was last opened.
        HideLayout();
        RefreshQuestLayout();
        RefreshSocialLayout();
        RefreshPotionLayout();
        RefreshMaterialLayout();
        RefreshFoodLayout();
        RefreshMonsterLayout();
        RefreshFishLayout();
        RefreshTutorialLayout();
        RefreshSettingsLayout();
        journalCategoryHeader.ChangeCategory(0);
        journalCategoryHeader.Refresh();
        // ChangeLayout(0) sets fromAnotherLayout, which is cleared right after so the first hover
        // of this opening does animate; activePage starts on entry 0.
        ChangeLayout(0);
        ShowLayout(0);
        activePage.Set(0);
        fromAnotherLayout = false;
        // Game time stops while the journal is open; the layout tweens use unscaled time, so they
        // still run.
        Time.timeScale = 0;
    }

    protected override void  Remove()
    {
        base.Remove();
        Time.timeScale = 1;
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();
        journalCategoryHeader.CategoryHeaderUpdate();
    }

    public override void Navigate(int _x, int _y)
    {
        base.Navigate(_x, _y);

        // Only the social and tutorial tabs use horizontal input, to turn their story or info
        // pages; other tabs ignore it here.
        switch (journalID)
        {
            case JournalID.SOCIAL:
                socialJournalLayout.ChangeNpcStoryPage(_x);
                break;

            case JournalID.TUTORIAL:
                tutorialJournalLayout.ChangeTutorialInfoPage(_x);
                break;
        }
    }

    public override void ChangeUIPage(int _pageDir)
    {
        // Tabs wrap around: if layoutList holds nine layouts, moving right from SETTINGS (8) gives
        // 9, which becomes 0, and moving left from QUEST gives -1, which becomes 8.
        int tempID = (int)journalID + _pageDir;
        if (tempID > (layoutList.Count - 1))
        {
            tempID = 0;
        }

        if (tempID < 0)
        {
            tempID = layoutList.Count - 1;
        }

        Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_Slide_TabJournal);
        journalCategoryHeader.ChangeCategory(tempID);
        ChangeLayout(tempID);
    }

    public override void OnCircleButtonPress()
    {
        // Time is restored before the base handler runs, so leaving with the circle button does
        // not leave the game paused.
        Time.timeScale = 1;
        base.OnCircleButtonPress();
    }

    public override void OnStartButtonPress()
    {
        base.OnCircleButtonPress();
    }

    void SetQuestListLayout()
    {
        questJournalLayout = (QuestJournalLayout)GetLayoutByID(0);
        questJournalLayout.RefreshJournalLayout();
    }

    void RefreshQuestLayout()
    {
        questJournalLayout.RefreshJournalLayout();

        // Handlers are reattached after each refresh; quest rows select a target when executed and
        // show their info when hovered.
        for (int i = 0; i < questJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)questJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonExecuted = SelectTargetQuest;
            tempJournalList.OnButtonHovered = DisplayInfo;
        }
    }

    void SelectTargetQuest(object s, System.EventArgs e)
    {
        // The sender must be a QuestListButton. If no quest data exists for its listID nothing
        // changes; otherwise the tracked quest changes, ClearTarget runs on the layout, and then
        // the row and the quest record are flagged as the target.
        QuestListButton tempList = (QuestListButton)s;
        int listID = tempList.listID;
        QuestJournalInfo info = (QuestJournalInfo)questJournalLayout.GetJournalInfo;
        QuestData tempQuestData = info.GetQuestData(listID);
        QuestRecord qRecord = info.GetQuestRecord;

        if (tempQuestData != null)
        {
            QuestDataManager.CHANGE_QUEST_TARGET(tempQuestData);
            questJournalLayout.ClearTarget();
            tempList.isTarget = true;
            qRecord.isTargetQuest = true;
        }
    }
    #region SOCIAL CONTROLLER
    void SetSocialJournalLayout()
    {
        socialJournalLayout = (SocialJournalLayout)GetLayoutByID(1);
        socialJournalLayout.RefreshJournalLayout();
    }

    void RefreshSocialLayout()
    {
        // Social hover handlers are attached after SetJournalLayout on every opening of the
        // journal, not once at initialisation.
        socialJournalLayout.RefreshJournalLayout();
        socialJournalLayout.SetJournalLayout();

        for (int i = 0; i < socialJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)socialJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }
    }

    #endregion

    #region JOURNAS CONTROLLER
    void SetPotionJournalLayout()
    {
        potionJournalLayout = (PotionJournalLayout)GetLayoutByID(2);
        potionJournalLayout.SetJournalLayout();

        for (int i = 0; i < potionJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)potionJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }

        potionJournalLayout.RefreshJournalLayout();
    }

    void RefreshPotionLayout()
    {
        potionJournalLayout.RefreshJournalLayout();
    }

    void SetMaterialJournalLayout()
    {
        materialJournalLayout = (MaterialJournalLayout)GetLayoutByID(3);
        materialJournalLayout.SetMaterialLayout();

        for (int i = 0; i < materialJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)materialJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }

        materialJournalLayout.RefreshJournalLayout();
    }

    void RefreshMaterialLayout()
    {
        materialJournalLayout.RefreshJournalLayout();
    }

    void SetFoodJournalLayout()
    {
        foodJournalLayout = (FoodJournalLayout)GetLayoutByID(4);
        // FoodJournalLayout.SetJournalLayout clears and recreates its rows, so handlers can only
        // be attached after it.
        foodJournalLayout.SetJournalLayout();

        for (int i = 0; i < foodJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)foodJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }

        foodJournalLayout.RefreshJournalLayout();
    }

    void RefreshFoodLayout()
    {
        foodJournalLayout.RefreshJournalLayout();
    }

    void SetFishJournalLayout()
    {
        fishJournalLayout = (FishJournalLayout)GetLayoutByID(5);
        fishJournalLayout.SetJournalLayout();

        for (int i = 0; i < fishJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)fishJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }

        fishJournalLayout.RefreshJournalLayout();
    }

    void RefreshFishLayout()
    {
        fishJournalLayout.RefreshJournalLayout();
    }

    void SetMonsterJournalLayout()
    {
        monsterJournalLayout = (MonsterJournalLayout)GetLayoutByID(6);
        // Monster rows are built in RefreshMonsterLayout on every opening, so this step only
        // caches and refreshes the layout.
        monsterJournalLayout.RefreshJournalLayout();
    }

    void RefreshMonsterLayout()
    {
        monsterJournalLayout.RefreshJournalLayout();
        // SetMonsterLayout clears and recreates the buttons, which is why the hover-handler loop
        // has to follow it.
        monsterJournalLayout.SetMonsterLayout();

        for (int i = 0; i < monsterJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)monsterJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }
    }
    

    #endregion

    void SetTutorialJournalLayout()
    {
        tutorialJournalLayout = (TutorialJournalLayout)GetLayoutByID(7);
        tutorialJournalLayout.SetJournalLayout();

        for (int i = 0; i < tutorialJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)tutorialJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonHovered = DisplayInfo;
        }

        tutorialJournalLayout.RefreshJournalLayout();
    }

    void RefreshTutorialLayout()
    {
        tutorialJournalLayout.RefreshJournalLayout();
    }

    void SetSettingsJournalLayout()
    {
        settingsJournalLayout = (SettingsJournalLayout)GetLayoutByID(8);
        settingsJournalLayout.SetJournalLayout();

        for (int i = 0; i < settingsJournalLayout.row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)settingsJournalLayout.GetButtonByPosition(0, i);
            tempJournalList.OnButtonExecuted = CallSettingsUI;
            tempJournalList.OnButtonHovered = DisplayInfo;
            // Settings rows capture their resting position here for the hover slide.
            tempJournalList.AssignButtonListPosition();
        }
        settingsJournalLayout.RefreshJournalLayout();
    }

    void RefreshSettingsLayout()
    {
        settingsJournalLayout.RefreshJournalLayout();
    }

    void CallSettingsUI(object s, EventArgs e)
    {
        int listID = ((JournalListButton)s).listID;

        // IDs 0 and 3 open the settings screen on the matching page and 2 opens key binding. ID 1
        // returns before the info pages are hidden. Any other ID only hides them.
        switch (listID)
        {
            case 0:
            case 3:
                SettingsUI tempUI = UIManager.SETTINGS_UI;
                tempUI.Call();
                tempUI.SelectSettingLayout(listID);
                tempUI.OnRemove = ApplySettings;
                break;
            case 1:
                return;
            case 2:
                KeyboardBindingUI tempUI2 = UIManager.KEYBOARD_BINDING_UI;
                tempUI2.Call();
                tempUI2.OnRemove = ApplySettings;

                break;
        }
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo.gameObject.SetActive(false);
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo2.gameObject.SetActive(false);
    }

    void ApplySettings(object s, EventArgs e)
    {
        // Runs when the settings or key binding screen closes. It refreshes the layout and both
        // info pages, shows again the pages that CallSettingsUI hid, and resets the legend.
        settingsJournalLayout.RefreshJournalLayout();
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo.Refresh();
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo2.Refresh();
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo.gameObject.SetActive(true);
        ((SettingsJournalLayout)settingsJournalLayout).GetJournalInfo2.gameObject.SetActive(true);
        settingsJournalLayout.SetLegend();
    }
    #region LIST CONTROLLER
    void DisplayInfo(object sender, EventArgs e)
    {
        JournalListButton tempListButton = (JournalListButton)sender;
        int listID = tempListButton.listID;
        bool flag = tempListButton.newContent;

        // An ID at or beyond the current layout's row count becomes -1, which counts as lower than
        // any real entry.
        if (listID >= currentActiveLayout.row)
        {
            listID = -1;
        }

        // The overlay image stays hidden until a right-to-left flip's frame events show it again.
        journalPageRawImg.gameObject.SetActive(false);
        if (!fromAnotherLayout)
        {
            // Example: moving from entry 2 to 5 sets the active page at once and flips left to
            // right. Moving from 5 to 2 loads 2 into nextPage and flips right to left, and the
            // final frame then sets activePage to 2 via lastActiveListID. Equal IDs play no flip.
            if (lastActiveListID < listID)
            {
                activePage.Set(listID);
                journalPageAnimLTR.Play(true);
            }
            else if (lastActiveListID > listID)
            {
                nextPage.Set(listID);
                // If a right-to-left flip is already running, the page underneath is switched at
                // once as well before the animation restarts.
                if (journalPageAnimRTL.IsPlaying)
                {
                    activePage.Set(listID);
                }
                journalPageAnimRTL.Play(true);
            }
        }
        fromAnotherLayout = false;
        lastActiveListID = listID;
        // Hovering a row clears its new-content marker.
        tempListButton.isNew = false;
    }

    /// <summary>
    /// Uses the same three poses as ShowFlippingPageContent, but chooses the step from a frame's
    /// eventInfo string rather than from the frame number.
    /// </summary>
    void SetFlippingPage(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        journalPageRawImg.gameObject.SetActive(true);
        Transform tempPos = journalPageRawImg.transform.parent;
        Color tempColor = StaticParameter.DEFAULT_COLOR;

        string eventInfo = clip.GetFrame(frameNum).eventInfo;

        Debug.Log("NEXT PAGE IS NULL : " + nextPage);
        if (eventInfo == "SHOW_PAGE_CONTENT_1")
        {
            tempPos.localPosition = flipPagePosition_1;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_1);
            nextPage.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            tempColor.a = 0.5f;
        }
        else if (eventInfo == "SHOW_PAGE_CONTENT_2")
        {
            tempPos.localPosition = flipPagePosition_2;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_2);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            tempColor.a = 0.7f;
        }
        else if (eventInfo == "SHOW_PAGE_CONTENT_3")
        {
            tempPos.localPosition = flipPagePosition_3;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_3);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            tempColor.a = 1;
        }
        else if (eventInfo == "SHOW_PAGE_CONTENT_4")
        {
            journalPageRawImg.gameObject.SetActive(false);
            activePage.Set(lastActiveListID);
        }

        journalPageRawImg.color = tempColor;
    }
    #endregion

    void ShowFlippingPageContent(BaseAnimator arg0)
    {
        // Each event rebuilds the overlay colour from the default. Frames 2 to 4 set alpha to 0.5,
        // 0.7 and then 1, while nextPage moves from pose 1 to pose 3 and its scale drops from 1.1
        // to 1.
        journalPageRawImg.gameObject.SetActive(true);
        Transform tempPos = journalPageRawImg.transform.parent;
        Color tempColor = StaticParameter.DEFAULT_COLOR;
        int frameNum = arg0.CurrentFrame;

        if (frameNum == 2)
        {
            tempPos.localPosition = flipPagePosition_1;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_1);
            nextPage.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            tempColor.a = 0.5f;
        }
        else if (frameNum == 3)
        {
            tempPos.localPosition = flipPagePosition_2;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_2);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            tempColor.a = 0.7f;
        }
        else if (frameNum == 4)
        {
            tempPos.localPosition = flipPagePosition_3;
            nextPage.transform.rotation = Quaternion.Euler(flipPageRotation_3);
            nextPage.transform.localScale = StaticParameter.VECTOR_ONE;
            tempColor.a = 1;
        }
        else if (frameNum == 5)
        {
            // At frame 5 the overlay is hidden and activePage takes the last hovered ID, which
            // completes the flip.
            journalPageRawImg.gameObject.SetActive(false);
            activePage.Set(lastActiveListID);
        }

        journalPageRawImg.color = tempColor;
    }

    protected override void ChangeLayout(int _id)
    {
        // Marks the tab change so that the hover that follows does not trigger a page flip.
        fromAnotherLayout = true;
        HideLayout();
        ShowLayout(_id);
        currentActiveLayout = layoutList[_id];
        journalID = (JournalID)_id;
        JournalLayout journalLayout = (JournalLayout)currentActiveLayout;
        JournalListButton tempButton = (JournalListButton)currentActiveLayout.GetCurrentActiveButton;
        // The layout's two JournalInfo pages become the flip pair used by DisplayInfo and
        // ShowFlippingPageContent.
        activePage = journalLayout.GetJournalInfo;
        nextPage = journalLayout.GetJournalInfo2;
        tempButton = (JournalListButton)currentActiveLayout.GetCurrentActiveButton;
        currentActiveLayout.SetLegend();
        // With a remembered button, it is highlighted without sound, its entry is shown and the
        // cursor moves to it; with none, no button is active.
        if (tempButton != null)
        {
            tempButton.OnCursorIn(false);
            activePage.Set(tempButton.listID);
            currentActiveButton = tempButton;
            currentActiveLayout.buttonCursor.SetCursorTarget(currentActiveButton);
        }
        else
        {
            currentActiveButton = null;
        }
    }
}
