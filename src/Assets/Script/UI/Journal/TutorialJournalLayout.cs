/*
 * Rebuilds the tutorial journal list with one button per tutorial from the first info panel, then
 * labels each row with its title and new flag. SetJournalLayout must run before
 * RefreshJournalLayout or ChangeTutorialInfoPage, since both use the cached panel.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class TutorialJournalLayout : JournalLayout
{
	#region DATA
	private TutorialJournalInfo tutorialInfo_1;
	private TutorialJournalInfo tutorialInfo_2;

	#endregion

	#region METHOD
	public override void SetJournalLayout()
	{
		if (tutorialInfo_1 == null) 
		{
			tutorialInfo_1 = (TutorialJournalInfo)GetJournalInfo;
		}

		if (tutorialInfo_2 == null) 
		{
			tutorialInfo_2 = (TutorialJournalInfo)GetJournalInfo2;
		}

		// Unlike the panel casts, Init runs on every call, so panel data is reloaded each time the
		// layout is set.
		tutorialInfo_1.Init ();
		tutorialInfo_2.Init ();
		ClearButtons ();

		row = tutorialInfo_1.GetTutorialCount;

		CreateButtons ();

		RefreshJournalLayout ();
	}

	public override void RefreshJournalLayout ()
	{
		for (int i = 0; i < row; i++) 
		{
			JournalListButton button = (JournalListButton)GetButtonByPosition (0, i);
			button.listID = i;
			button.AssignButtonListPosition ();

			button.buttonTxt.text = TutorialManager.GET_TUTORIAL_TITLE (tutorialInfo_1.GetTutorialID (i));
			button.isNew = JournalNotificationManager.CHECK_NOTIFICATION (tutorialInfo_1.GetTutorialID (i));
		}

		base.RefreshJournalLayout ();
	}

	public void ChangeTutorialInfoPage(int _x)
	{
		tutorialInfo_1.ChangeTutorialPage (_x);
	}
	#endregion

}
