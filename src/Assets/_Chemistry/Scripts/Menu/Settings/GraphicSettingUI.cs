/*
 * Graphics settings panel that, on init, copies the screen's supported resolutions, builds a
 * widthxheight label for each and finds the index of the current one; each Call repeats that
 * lookup, and ChangeResolution applies the resolution at that index.
 */
using System.Collections.Generic;
using UnityEngine;
public class GraphicSettingUI : ChemistCustomUI
{
    #region VARIABLE
	List<string> resolutionList;
	Resolution[] resolutionAr;
	int currentResID;
	bool fullscreen;
	#endregion
	#region CHEMIST CUSTOM UI
	public override void InitChemistCustomUI()
	{
		base.InitChemistCustomUI();
		

		resolutionList = new List<string>();
		currentResID = 0;
		resolutionAr = Screen.resolutions;
		SetGraphicLayout();
	}
	public override void Call(bool _pause = true)
	{
		base.Call(_pause);
		RefreshGraphicLayout();
	}

	#endregion

	#region METHODS
	private void SetGraphicLayout()
	{
		for(int i = 0; i < resolutionAr.Length ; i++)
		{
			string temp = resolutionAr[i].width +"x" + resolutionAr[i].height;
			resolutionList.Add(temp);
		}

		RefreshGraphicLayout();
	}

	private void RefreshGraphicLayout()
	{
		// The last entry matching the current width and height wins, so a size listed at several
		// refresh rates keeps the later index; with no match currentResID keeps its old value, 0
		// after init.
		for(int i = 0; i < resolutionAr.Length ; i++)
		{
			if(resolutionAr[i].width == Screen.currentResolution.width)
			{
				if(resolutionAr[i].height == Screen.currentResolution.height)
				{
					currentResID = i;
				}	
			}
		}
	}

	private void ChangeResolution()
	{
		Screen.SetResolution(resolutionAr[currentResID].width , resolutionAr[currentResID].height, fullscreen);
	}

	#region BUTTON METHODS
	public override void Navigate(int _x, int _y)
	{
		base.Navigate(_x , _y);
	}
	#endregion
	#endregion
}
