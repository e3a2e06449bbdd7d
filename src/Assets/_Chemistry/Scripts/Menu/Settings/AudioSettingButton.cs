/*
 * Volume button for one audio channel: SetSettings sends the new level to the settings store, then
 * LoadSettings reads that channel's volume back from Chemist_SFX, passes the rounded level to its
 * setter and lights that many of the ten level markers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class AudioSettingButton : SettingButton
{
	[SerializeField]
	SettingsEnum.AudioSettingsType audioType;

	[SerializeField]
	List<GameObject> audioLevelList;

	int _v;

	#region BASEMETHODS
	public override void SetSettings(int _x)
	{
		base.SetSettings(_x);
		SettingsManager.SET_AUDIO(audioType, _x);
		LoadSettings();

	}
	public override void LoadSettings()
	{
		if(audioType == SettingsEnum.AudioSettingsType.MASTER)
		{
			_v = Mathf.RoundToInt(Chemist_SFX.MASTER_VOLUME * 10);
			Chemist_SFX.SET_MASTER_VOLUME(_v);
		}
		else if(audioType == SettingsEnum.AudioSettingsType.MUSIC)
		{
			_v = Mathf.RoundToInt(Chemist_SFX.BGM_VOLUME * 10);
			Chemist_SFX.SET_BGM_VOLUME(_v);
		}
		else if(audioType == SettingsEnum.AudioSettingsType.AMBIENCE)
		{
			_v = Mathf.RoundToInt(Chemist_SFX.AMBIENCE_VOLUME * 10);
			Chemist_SFX.SET_AMBIENCE_VOLUME(_v);
		}
		else if(audioType == SettingsEnum.AudioSettingsType.SFX)
		{
			_v = Mathf.RoundToInt(Chemist_SFX.SFX_VOLUME * 10);
			Chemist_SFX.SET_SFX_VOLUME(_v);
		}
		

		// Marker i is lit when i+1 <= level, so a volume of 0.7 gives level 7 and lights markers 0
		// to 6; the list needs at least ten entries.
		for (int i = 0; i < 10; i++)
		{
			this.audioLevelList[i].SetActive((i + 1) <= _v);
		}
	}
	#endregion
}
