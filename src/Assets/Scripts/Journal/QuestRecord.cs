/*
 * Fills the quest detail panel with the description text, requirement lines with completion marks,
 * days left for quest-board quests, a blocked note and the pinned state. SetQuestRecord activates
 * the object and does all of the filling. The isTargetQuest setter switches between the pinned
 * note and the pin legend button.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class QuestRecord : MonoBehaviour
{
	[SerializeField]
	private List<QuestRequirementList> questRequirementList;

	[SerializeField]
	protected TextMeshProUGUI questDetailTxt;
	[SerializeField]
	protected TextMeshProUGUI questDayLeftTxt;

	[SerializeField]
	private GameObject dayLeftContainer, questPinnedInfo;
	[SerializeField]
	protected Color textDefaultColor;
	[SerializeField]
	private GameObject eventBlockedInfo;

	[SerializeField]
	private ChemistLegendButton questLegendButton;

	#region QUEST DATA
	public virtual void SetQuestRecord (QuestData _questData)
	{
		gameObject.SetActive (true);
		questDetailTxt.text = _questData.GetQuestInfoDetail;

		#region QUEST REQUIREMENT
		for (int i = 0; i < questRequirementList.Count; i++) {
			questRequirementList [i].gameObject.SetActive (false);
		}
		int space = 11;

		List<QuestRequirementChecker> requirementCheckerList = _questData.UpdateQuestRequirement ();
		float questDetailHeight = Mathf.RoundToInt (questDetailTxt.preferredHeight);
		int requirementStartIndex = Mathf.RoundToInt (questDetailHeight) / space + 1;

		// questRequirementList needs at least as many entries as there are checkers. Each
		// requirement's line count pushes the next one further down.
		for (int i = 0; i < requirementCheckerList.Count; i++) {
			bool _checkStatus = requirementCheckerList [i].complete;
			string _requirementText = (string)requirementCheckerList [i].requirementText;
			questRequirementList [i].Set ( _checkStatus, _requirementText, requirementStartIndex);
			requirementStartIndex += questRequirementList [i].textline;
		}
		#endregion region

		#region 
		bool _questBoard = _questData.isQuestBoard;
		dayLeftContainer.SetActive (_questBoard);
		int _boardQuestDayLeft = TimeManager.GET_QUEST_BOARD_DAY_LEFT;
		questDayLeftTxt.text = string.Format ("{0} Day(s) Left", _boardQuestDayLeft);
		// One day or fewer left turns the text red.
		if (_boardQuestDayLeft > 1) {
			questDayLeftTxt.color = textDefaultColor;
		} else {
			questDayLeftTxt.color = StaticParameter.RED_TEXT_COLOR;
		}
		#endregion
		eventBlockedInfo.SetActive (_questData.questBlocked);
		// The quest counts as pinned when it is the manager's current target quest.
		isTargetQuest = (QuestDataManager.GET_TARGET_QUEST == _questData);
	}
	#endregion

	public bool isTargetQuest{
		set{ 
			if (value) {
				if (questLegendButton != null) {
					questLegendButton.Hide ();
				}
				questPinnedInfo.SetActive (true);
			} else {
				if (questLegendButton != null) {
					questLegendButton.Set (ControllerEnum.LegendID.PIN_QUEST);
				}
				questPinnedInfo.SetActive (false);
			}
		}
	}
}
