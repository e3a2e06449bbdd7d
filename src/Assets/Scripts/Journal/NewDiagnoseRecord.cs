/*
 * Fills a journal entry with a patient's name and symptom lines. Init blanks it, and
 * SetDiagnoseRecord shows one text per symptom, each colored by whether that symptom is cured.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NewDiagnoseRecord : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI npcNameTxt;
	[SerializeField]
	private List<TextMeshProUGUI> symptomTxtList;
	[SerializeField]
	protected Color textDefaultColor;
	[SerializeField]
	protected Color textCureColor;

	public void Init ()
	{
		npcNameTxt.text = "";
		for (int i = 0; i < symptomTxtList.Count; i++) {
			symptomTxtList [i].gameObject.SetActive (false);
		}
	}

	public void SetDiagnoseRecord (DiseaseData _diseaseData)
	{
		gameObject.SetActive (true);

		NPCDatas _npcData = NPCManager.GET_NPC_DATA (_diseaseData.npcID);
		// Falls back to the raw npc ID when no npc data is found, so a missing entry still shows a
		// name.
		npcNameTxt.text = _npcData != null ? _npcData.GetNPCName : _diseaseData.npcID.ToString ();

		for (int i = 0; i < symptomTxtList.Count; i++) {
			// Texts beyond the record's symptom count are hidden, and symptoms beyond the text
			// count are not shown; e.g. 3 texts and 2 symptoms hides the third text.
			bool _show = i < _diseaseData.symptomDataList.Count;
			symptomTxtList [i].gameObject.SetActive (_show);
			if (!_show) {
				continue;
			}

			SymptomPointData _symptom = _diseaseData.symptomDataList [i];
			string _bodyPart = FungsiJagat.GetLocalizeText ("BodyPart/" + _symptom.bodyPartID.ToString ());
			string _symptomName = "????????";
			if (!_symptom.isHidden) {
				_symptomName = DiseaseDataManager.GET_SYMPTOM_DATA_BY_ID (_symptom.symptomID).GetSymptomNameLocalize;
			}

			symptomTxtList [i].text = _bodyPart + " : " + _symptomName;
			symptomTxtList [i].color = _symptom.symptomState == DiseaseEnum.SymptomState.CURE ? textCureColor : textDefaultColor;
		}
	}
}
