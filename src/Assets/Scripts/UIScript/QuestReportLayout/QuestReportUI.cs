/*
 * Drives the NPC quest-report screen, where the player hands over requested items. Call pauses the
 * world, hides the HUD, flags the NPC as interacting and loads that NPC's delivery quests into the
 * layout. Confirming with X removes the items and completes the selected quest. A normal quest
 * then closes the screen at once. A quest-board quest first plays the quest-complete banner and
 * then reloads the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestReportUI : ChemistCustomUI
{
    private QuestReportLayout questReportLayout;

    public System.EventHandler OnQuestReportComplete;


    public System.Action<ChemistQuestEnum.ChemistQuestID> OnDeliveryItem;

    private List<QuestData> questDataList;

    private NPCEnum.NpcID currentNpcID;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();
        // The screen's only layout is index 0, and it must be a QuestReportLayout or the cast
        // throws.
        questReportLayout = (QuestReportLayout)GetLayoutByID(0);
        questDataList = new List<QuestData>();
    }

    public void Call(List<QuestData> _questDataList, NPCEnum.NpcID _npcID)
    {
        base.Call(true);
        ShowLayout(0);
        currentNpcID = _npcID;

        if (NPCManager.GET_NPC(_npcID) != null)
        {
            NPCManager.GET_NPC(_npcID).onInteract = true;
        }

        World.PAUSE = true;
        UIManager.GAME_HUD.ForceHide();
        RefreshQuestList();
    }

    private void RefreshQuestList()
    {
        // The list comes from QuestDataManager for the current NPC; an empty result leaves the
        // layout holding whatever it had before.
        questDataList = QuestDataManager.GET_NPC_DELIVERY_QUEST(currentNpcID);
        if (questDataList.Count > 0)
        {
            questReportLayout.InitQuestDataList(questDataList, currentNpcID);
        }
    }

    public override void Navigate(int _x, int _y)
    {
        // Input with no horizontal component is ignored; the x direction is passed to the layout.
        if (_x == 0)
        {
            return;
        }
        questReportLayout.Set(_x);
    }

    public override void OnXButtonPress()
    {
        // Confirming does nothing until the layout reports the request as fulfilled.
        if (!questReportLayout.requestFulfill)
        {
            return;
        }

        var questData = questReportLayout.GetCurrentQuestData;

        // The items are removed before the quest completes, on both paths.
        SubmitRequestItem();

        if (!questData.isQuestBoard)
        {
            if (questData != null)
            {
                questData.Complete();
            }
            UIManager.GAME_HUD.GetQuestHUD.ReloadQuestHUD();
            OnCircleButtonPress();
        }
        else
        {
            // Quest-board path: input is blocked and the layouts are hidden while the banner
            // plays. After 5 s the quest completes. One second later the list is fetched again: if
            // quests remain, the screen reopens with control; if not, it closes through the base
            // handler.
            DisableControl();
            HideLayout(-1);
            UIManager.QUEST_COMPLETE_UI.Call(questData.GetQuestID, NPCEnum.NpcID.NONE);

            LeanTween.value(0f, 1f, 5f)
                .setOnComplete(
                () =>
                {
                    if (questData != null)
                    {
                       questData.Complete();
                    }
                    UIManager.GAME_HUD.GetQuestHUD.ReloadQuestHUD();

                    LeanTween.value(0f, 1f, 1f)
                        .setOnComplete(
                        () =>
                        {
                            RefreshQuestList();

                            if (questDataList.Count > 0)
                            {
                                ShowLayout(-1);
                                EnableControl();
                            }
                            else
                            {
                                base.OnCircleButtonPress();
                            }
                        }
                        );
                }
                );
        }
    }

    public override void OnCircleButtonPress()
    {
        base.OnCircleButtonPress();
        // Closing also lets the NPC resume its current plan.
        ResumeAllRelatedNpc();
    }

    /// <summary>
    /// Removes each requested item's quantity from the player's inventory.
    /// </summary>
    private void SubmitRequestItem()
    {
        List<ItemData> _tempRequestItem = questReportLayout.GetRequestItem;

        foreach(ItemData _requestItem in _tempRequestItem)
        {
            PlayerData.RemoveItem(_requestItem.itemID, _requestItem.itemQty);
        }
    }

    private void ResumeAllRelatedNpc()
    {
        // Uses the NPC ID held by the layout; nothing happens if that NPC is not found.
        NPC npc = NPCManager.GET_NPC(questReportLayout.GetNpcID);
        if (npc != null)
        {
            npc.ContinueCurrentPlan();
        }
    }
}
