/*
 * Implements a delivery box that shows a quest hint and opens the quest report UI for the
 * DELIVERY_BOX NPC id. Both are gated by QuestDataManager.IS_HAVE_QUEST_BOARD_DELIVERY_BOX. Init
 * subscribes one handler to the day-start event and four quest events, and OnDestroy removes the
 * same five subscriptions; on each event the handler re-reads the flag and toggles the hint.
 * questDataList starts null and is filled only when gotQuest is read, while Interact passes that
 * list to the report UI, so gotQuest has to be read before Interact for the UI to get a list. When
 * the report UI is removed, ResumeGame restores the HUD and player interaction.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeliveryBoxObject : ChemistCustomObject, IInteractiveObject
{
    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    [SerializeField] GameObject questHint = null;

    List<QuestData> questDataList = null;

    protected override void InitChemistCustomObject()
    {
        base.InitChemistCustomObject();
        // OnQuestUpdate has the (object, EventArgs) shape, so one handler serves all five events.
        TimeManager.OnDayStart += OnQuestUpdate;
        QuestDataManager.OnQuestAdded += OnQuestUpdate;
        QuestDataManager.OnQuestUpdate += OnQuestUpdate;
        QuestDataManager.OnQuestComplete += OnQuestUpdate;
        QuestDataManager.OnQuestFail += OnQuestUpdate;
        // Sets the hint to match the flag at start, before any event has fired.
        questHint.SetActive(QuestDataManager.IS_HAVE_QUEST_BOARD_DELIVERY_BOX);
    }

    void OnDestroy()
    {
        // These events are static, so without these removals they would keep calling into a
        // destroyed object.
        TimeManager.OnDayStart -= OnQuestUpdate;
        QuestDataManager.OnQuestAdded -= OnQuestUpdate;
        QuestDataManager.OnQuestUpdate -= OnQuestUpdate;
        QuestDataManager.OnQuestComplete -= OnQuestUpdate;
        QuestDataManager.OnQuestFail -= OnQuestUpdate;
    }

    void OnQuestUpdate(object s, System.EventArgs e)
    {
        questHint.SetActive(QuestDataManager.IS_HAVE_QUEST_BOARD_DELIVERY_BOX);
    }

    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter && QuestDataManager.IS_HAVE_QUEST_BOARD_DELIVERY_BOX)
        {
            // Player interaction is turned off while the report UI is open; ResumeGame turns it
            // back on.
            PlayerCharacter.Instance.characterInteractible.SetActiveInteractible(false);
            var ui = UIManager.QUEST_REPORT_UI;
            ui.Call(questDataList, NPCEnum.NpcID.DELIVERY_BOX);
            // Plain assignment, so it replaces any OnRemove handler the UI already had.
            ui.OnRemove = ResumeGame;
        }
    }

    void ResumeGame(object s, System.EventArgs e)
    {
        UIManager.GAME_HUD.ForceShow();
        PlayerCharacter.Instance.characterInteractible.SetActiveInteractible(true);
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return name;
    }

    public bool IsInteractable()
    {
        // Uses the same flag as Interact, so the box is offered only when a delivery quest board
        // exists.
        return QuestDataManager.IS_HAVE_QUEST_BOARD_DELIVERY_BOX;
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
        }
    }

    /// <summary>
    /// Reading this property has a side effect: it refreshes questDataList from QuestDataManager,
    /// then reports whether that list has at least one quest.
    /// </summary>
    public bool gotQuest
    {
        get
        {
            questDataList = QuestDataManager.GET_NPC_DELIVERY_QUEST(NPCEnum.NpcID.DELIVERY_BOX);
            return questDataList.Count > 0;
        }
    }
}
