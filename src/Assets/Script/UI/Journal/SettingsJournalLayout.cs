/*
 * Labels the settings journal's menu rows from four localization keys and refreshes both settings
 * info panels; it does not rebuild its buttons, so row comes from the base layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsJournalLayout : JournalLayout
{
    #region DATA
    private SettingsJournalInfo settingsInfo_1;
    private SettingsJournalInfo settingsInfo_2;
    #endregion

    #region METHOD
    public override void SetJournalLayout ()
	{	
		// The panels are cast once and cached, so later calls reuse them.
		if (settingsInfo_1 == null) 
		{
			settingsInfo_1 = (SettingsJournalInfo)GetJournalInfo;
		}

		if (settingsInfo_2 == null) 
		{
			settingsInfo_2 = (SettingsJournalInfo)GetJournalInfo2;
		}

		List<string> localizeCodeList = new List<string> ();
		localizeCodeList.Add ("UI/UI_OPTIONS_GAME_SETTINGS");
		localizeCodeList.Add ("UI/UI_OPTIONS_DEVICE_GAMEPAD");
		localizeCodeList.Add ("UI/UI_OPTIONS_DEVICE_KEYBOARD");
		localizeCodeList.Add ("UI/UI_OPTIONS_BACK_TO_MAIN_MENU");

		// Key order matches row order: row 0 gets game settings and row 3 back to main menu; a row
		// count above 4 would index past the list and throw.
		for (int i = 0; i < row; i++) 
		{
			JournalListButton button = (JournalListButton)GetButtonByPosition (0, i);
			button.buttonTxt.text = FungsiJagat.GetLocalizeText (localizeCodeList[i]);
		}

		RefreshJournalLayout ();
	}

	public override void RefreshJournalLayout ()
	{
		for (int i = 0; i < row; i++) 
		{
			JournalListButton button = (JournalListButton)GetButtonByPosition (0, i);
			button.listID = i;
		}

        settingsInfo_1.Refresh ();
        settingsInfo_2.Refresh ();

        base.RefreshJournalLayout ();
	}
    public override void OnLanguageChange ()
    {
        // Repeats the labelling from SetJournalLayout without refreshing the panels, so the two
        // key lists must be kept in step.
        List<string> localizeCodeList = new List<string>();
        localizeCodeList.Add ("UI/UI_OPTIONS_GAME_SETTINGS");
        localizeCodeList.Add ("UI/UI_OPTIONS_DEVICE_GAMEPAD");
        localizeCodeList.Add ("UI/UI_OPTIONS_DEVICE_KEYBOARD");
        localizeCodeList.Add ("UI/UI_OPTIONS_BACK_TO_MAIN_MENU");

        for (int i = 0; i < row; i++)
        {
            JournalListButton button = (JournalListButton)GetButtonByPosition (0, i);
            button.buttonTxt.text = FungsiJagat.GetLocalizeText (localizeCodeList[i]);
        }
    }
    #endregion
}
