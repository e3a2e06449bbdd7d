/*
 * Quest record on the board that adds a state label to the base record. AVAILABLE and TAKEN quests
 * show their localized state, and FULFILL shows the report label. COMPLETE hides the state box.
 */
using TMPro;
using UnityEngine;

public class QuestBoardRecord : QuestRecord
{
    #region CONSTANT VAR
    private const string AVAILABLE = "AVAILABLE";
    private const string TAKEN = "TAKEN";
    private const string REPORT = "REPORT";
    #endregion
    #region VAR
    [SerializeField] private GameObject questStateInfo;
    [SerializeField] private TextMeshProUGUI questStateTxt;
    #endregion

    #region FUNC
    public override void SetQuestRecord(QuestData _questData)
    {
        base.SetQuestRecord(_questData);

        // The box is re-shown on every call. A record that last showed a COMPLETE quest would
        // otherwise stay hidden for the next quest.
        questStateInfo.SetActive(true);

        switch (_questData.GetQuestState)
        {
            case QuestEnum.QuestState.AVAILABLE:
                questStateTxt.text = GetQuestStateText(AVAILABLE);
                break;
            case QuestEnum.QuestState.TAKEN:
                questStateTxt.text = GetQuestStateText(TAKEN);
                break;
            case QuestEnum.QuestState.COMPLETE:
                questStateInfo.SetActive(false);
                break;
            case QuestEnum.QuestState.FULFILL:
                questStateTxt.text = GetQuestStateText(REPORT);
                break;
        }
    }
    /// <summary>
    /// Builds keys such as UI/UI_QUEST_TAKEN from the state constants.
    /// </summary>
    private string GetQuestStateText(string _state)
    {
        return FungsiJagat.GetLocalizeText("UI/UI_QUEST_" + _state);
    }
    #endregion
}
