/*
 * Shows one settings panel at a time in the journal. Set refreshes the setting views, hides all
 * panels and shows the panel at the given index. Refresh reloads the setting buttons, builds the
 * controller layout once (guarded by the init flag), and updates the keyboard views from the
 * current settings type.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsJournalInfo : JournalInfo
{
	[SerializeField]
	private List<GameObject> settingsInfoList;
	[SerializeField]
	private SettingsRecord settingsRecord;
	[SerializeField]
	private ControllerSettingLayout controllerSettingLayout;
	[SerializeField]
	private KeyboardSettingInfo keyboardSettingInfo;
	[SerializeField]
	private KeyboardSettingInfo2 keyboardSettingInfo2;
	private bool init;

	public override void Init(){
		base.Init ();

		for (int i = 0; i < settingsInfoList.Count; i++) {
			settingsInfoList [i].SetActive (false);
		}
	}

	public override void Set (int _id, bool _newContent = false)
	{
		Refresh ();

		for (int i = 0; i < settingsInfoList.Count; i++) {
			settingsInfoList [i].SetActive (false);
		}

		settingsInfoList [_id].SetActive (true);
	}

	public override void Refresh ()
	{
		settingsRecord.Refresh ();
		// The custom controller layout is built only on the first refresh. Later calls just
		// refresh it.
		if (!init) {
			init = true;
			controllerSettingLayout.InitChemistCustomLayout ();
			keyboardSettingInfo.Set (ControllerManager.GET_CURRENT_SETTINGS_TYPE);
		}
		controllerSettingLayout.RefreshLayout ();

		keyboardSettingInfo.Set (ControllerManager.GET_CURRENT_SETTINGS_TYPE);

		// The second keyboard view is optional and is skipped when it is not assigned.
		if (keyboardSettingInfo2 != null) {
			keyboardSettingInfo2.Refresh ();
		}
	}
}
