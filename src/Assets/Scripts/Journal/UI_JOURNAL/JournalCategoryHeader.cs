/*
 * Drives the row of journal category tabs. Init finds the icons, raises the first one, and
 * subscribes to notification removal so the badges refresh. ChangeCategory raises one tab and
 * lowers the rest. CategoryHeaderUpdate must be called every frame for the tabs to animate.
 */
using UnityEngine;

public class JournalCategoryHeader : MonoBehaviour
{
	private JournalCategoryIcon[] journalCategoryIconAr;

	public void Init(){
		// Passing true also collects icons on inactive objects, so hidden tabs still get an index.
		journalCategoryIconAr = GetComponentsInChildren<JournalCategoryIcon> (true);
		for(int i = 0; i < journalCategoryIconAr.Length; i++){
			journalCategoryIconAr [i].active = false;
		}
		journalCategoryIconAr [0].active = true;

		JournalNotificationManager.onNotificationRemove += RefreshHeader;
	}

	public void CategoryHeaderUpdate(){
		for(int i = 0; i < journalCategoryIconAr.Length; i++){
			journalCategoryIconAr [i].JournalCategoryUpdate ();
		}
	}

	public void Refresh(){
		// Each icon's position in the hierarchy fixes its category, from index 0 (quest) through 7
		// (tutorial), so at least eight icons are needed.
		journalCategoryIconAr [0].CheckNewContent (JournalNotificationManager.QUEST_NOTIFICATION_COUNT);
		journalCategoryIconAr [1].CheckNewContent (JournalNotificationManager.NPC_NOTIFICATION_COUNT);
		journalCategoryIconAr [2].CheckNewContent (JournalNotificationManager.POTION_NOTIFICATION_COUNT);
		journalCategoryIconAr [3].CheckNewContent (JournalNotificationManager.MATERIAL_NOTIFICATION_COUNT);
		journalCategoryIconAr [4].CheckNewContent (JournalNotificationManager.FOOD_NOTIFICATION_COUNT);
		journalCategoryIconAr [5].CheckNewContent (JournalNotificationManager.FISH_NOTIFICATION_COUNT);
		journalCategoryIconAr [6].CheckNewContent (JournalNotificationManager.MONSTER_NOTIFICATION_COUNT);
		journalCategoryIconAr [7].CheckNewContent (JournalNotificationManager.TUTORIAL_NOTIFICATION_COUNT);
	}

	/// <summary>
	/// Handler for notification removal. Its arguments are ignored.
	/// </summary>
	public void RefreshHeader(object s, System.EventArgs e){
		Refresh ();
	}

	public void ChangeCategory(int _id){
		for(int i = 0; i < journalCategoryIconAr.Length; i++){
			journalCategoryIconAr [i].active = false;
		}
		journalCategoryIconAr [_id].active = true;
	}
}
