/*
 * Shows tutorial pages in the journal. Init finds child TutorialContentMarker objects whose names
 * parse as a TutorialID and indexes them both by list position and by ID. Set hides all content
 * and sets the title, then shows the selected tutorial and its page counter only once that
 * tutorial has been played. ChangeTutorialPage moves the counter and tells the content which page
 * to show, and Update drives the counter every frame.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TutorialJournalInfo : JournalInfo
{
	[SerializeField]
	private Transform tutorialContentContainer;

	[SerializeField]
	private TextMeshProUGUI titleTxt;
	[SerializeField]
	private GameObject emptyTutorialContainer;

	[SerializeField]
	private PageCounter tutorialInfoCounter;

	private List<TutorialEnum.TutorialID> tutorialList;
	private Dictionary<TutorialEnum.TutorialID, TutorialContentMarker> tutorialDict = new Dictionary<TutorialEnum.TutorialID, TutorialContentMarker>();
	private TutorialContentMarker selectedTutorialContent;

	#region INIT
	public override void Init ()
	{
		tutorialList = new List<TutorialEnum.TutorialID> ();
		TutorialEnum.TutorialID _tutorialID = TutorialEnum.TutorialID.QUEST;

		// Without includeInactive, markers on inactive objects are skipped, so Init must run while
		// they are active. List order follows the hierarchy.
		TutorialContentMarker[] _contentArray = GetComponentsInChildren<TutorialContentMarker> ();
		for (int i = 0; i < _contentArray.Length; i++){
			// Names are matched ignoring case, and markers with other names are ignored. Each
			// matching name must be unique, because a repeat makes Dictionary.Add throw.
			if (System.Enum.TryParse (_contentArray [i].name, true, out _tutorialID)) {
				_tutorialID = (TutorialEnum.TutorialID) System.Enum.Parse (typeof(TutorialEnum.TutorialID), _contentArray [i].name);
				tutorialList.Add (_tutorialID);
				tutorialDict.Add (_tutorialID, _contentArray [i]);
			}
		}

		// A NAVIGATION marker must exist, or this lookup throws. It also serves as the fallback
		// content.
		selectedTutorialContent = tutorialDict [TutorialEnum.TutorialID.NAVIGATION];
	}
	#endregion

	private void Update(){
		tutorialInfoCounter.PageCounterUpdate ();
	}

	public override void Set(int _id, bool _newContent = false){
		HideTutorialContent ();

		TutorialEnum.TutorialID _tutorialID = tutorialList [_id];
		// The title is shown even for tutorials that have not been played.
		titleTxt.text = GetTutorialTitle (_tutorialID);

		if (TutorialManager.GET_TUTORIAL_STATE (tutorialList [_id]) == TutorialEnum.TutorialState.PLAYED) {
			emptyTutorialContainer.SetActive (false);

			selectedTutorialContent = GetTutorialContentByID (_tutorialID);
			selectedTutorialContent.Show ();
			tutorialInfoCounter.Init (selectedTutorialContent.tutorialTotalPage, 1);
			// The counter is visible only when the content has more than one page.
			tutorialInfoCounter.gameObject.SetActive (selectedTutorialContent.tutorialTotalPage > 1);
		} else {
			emptyTutorialContainer.SetActive (true);
			tutorialInfoCounter.gameObject.SetActive (false);
		}
		JournalNotificationManager.REMOVE_NOTIFICATION (tutorialList [_id]);
	}

	public TutorialEnum.TutorialID GetTutorialID(int _id){
		return tutorialList [_id];
	}

	public void ChangeTutorialPage(int _x){
		// A zero step, or having no selected content, changes nothing.
		if (_x == 0 || selectedTutorialContent == null) {
			return;
		}

		tutorialInfoCounter.Change (_x);

		selectedTutorialContent.Set (tutorialInfoCounter.GetCurrent - 1);
	}

	private TutorialContentMarker GetTutorialContentByID(TutorialEnum.TutorialID _tutorialID){
		TutorialContentMarker _content;
		if (!tutorialDict.TryGetValue (_tutorialID, out _content)) {
			_content = tutorialDict [TutorialEnum.TutorialID.NAVIGATION];
		}
		return _content;
	}

	private void HideTutorialContent(){
		for (int i = 0; i < tutorialDict.Count; i++) {
			tutorialDict.Values.ElementAt (i).gameObject.SetActive (false);
		}
	}

	public string GetTutorialTitle (TutorialEnum.TutorialID _tutorialID)
	{
		// For QUEST, the key is Tutorial/TUTORIAL_QUEST_TITLE.
		return FungsiJagat.GetLocalizeText ("Tutorial/TUTORIAL_"+_tutorialID.ToString()+"_TITLE");
	}

	public int GetTutorialCount{
		get{ return tutorialList.Count; }
	}
}
