/*
 * When Refresh is called, each listed setting button reloads its setting.
 */
using System.Collections.Generic;
using UnityEngine;
using ControllerEnum;

public class SettingsRecord : MonoBehaviour
{
	[SerializeField]
	private List<SettingButton> settingButtonList;

	public void Refresh(){
		for (int i = 0; i < settingButtonList.Count; i++) {
			settingButtonList [i].LoadSettings ();
		}
	}
}
