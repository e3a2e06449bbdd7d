/*
 * Fills the potion journal's one-column list: SetJournalLayout initializes both potion info panels
 * and rebuilds one button per potion entry, then RefreshJournalLayout and OnLanguageChange write
 * each button's label, masking locked potions.
 */
using UnityEngine.UI;
using TMPro;

public class PotionJournalLayout : JournalLayout
{
	#region DATA
	private PotionJournalInfo potionInfo_1;
	private PotionJournalInfo potionInfo_2;

	#endregion

	#region METHOD
	public override void SetJournalLayout()
	{
		base.SetJournalLayout ();

		potionInfo_1 = (PotionJournalInfo)GetJournalInfo;
		potionInfo_2 = (PotionJournalInfo)GetJournalInfo2;

		potionInfo_1.Init ();
		potionInfo_2.Init ();

		ClearButtons ();

		// The row count comes from the first panel only, so row index i always maps to
		// potionInfo_1.GetPotionData(i).
		row = potionInfo_1.GetJournalInfoDataCount;

		CreateButtons ();
	}

	public override void RefreshJournalLayout()
	{
		base.RefreshJournalLayout ();

		for (int i = 0; i < row; i++) 
		{
			JournalListButton button = (JournalListButton)GetButtonByPosition (0, i);
			PotionSO potDat = potionInfo_1.GetPotionData (i);

			PotionEnum.PotionID potID = potDat.GetPotionID;

			if(PotionDataManager.GET_POTION_LOCK_STATE(potID))
			{
				// Locked potions get a fixed placeholder instead of their name, here and on
				// language change alike.
				button.buttonTxt.text = "???????";
			} else 
			{
				button.buttonTxt.text = potDat.GetPotionName;
			}

			button.isNew = JournalNotificationManager.CHECK_NOTIFICATION (potID);
			button.listID = i;
			button.AssignButtonListPosition ();
		}
	}

	public override void OnLanguageChange ()
	{
		JournalListButton button;
		PotionSO potDat;
		int counter = 0;

		for (int i = 0; i < row; i++) 
		{
			button = (JournalListButton)GetButtonByPosition (0, i);
			// counter rises with i on each pass, so it always equals i here.
			potDat = potionInfo_1.GetPotionData (counter);

			if(PotionDataManager.GET_POTION_LOCK_STATE(potDat.GetPotionID))
			{
				button.buttonTxt.text = "???????";
			} else 
			{
				button.buttonTxt.text = potDat.GetPotionName;
			}

			counter += 1;
		}
	}
	#endregion

}
