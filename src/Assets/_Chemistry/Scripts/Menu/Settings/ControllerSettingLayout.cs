/*
 * Grid layout for controller settings that, after the base layout is set up, takes the shared
 * controller from ControllerManager and lists eight of its actions.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class ControllerSettingLayout : ChemistGridUILayout
{
    #region VARIABLE
	private List<PlayerAction> actionList;
	private List<PlayerAction> unusedList;
	private BindingSource bindingReplaced;
	private InControl.BindingListenOptions controllerBindOption;
	#endregion

	#region PROPERTIES
	public ControllerActions controller { get; set; }
	#endregion

	#region LAYOUT BASE METHODS
	public override void InitChemistCustomLayout()
	{
		base.InitChemistCustomLayout();
		InitController();
	}
	private void InitController()
	{
		controller = ControllerManager.GET_CONTROLLER;
		// The list is rebuilt on each init, always in this fixed order of eight actions.
		actionList = new List<PlayerAction>();
		actionList.Add(controller.PETAK);
		actionList.Add(controller.SILANG);
		actionList.Add(controller.SEGITIGA);
		actionList.Add(controller.START_BUTTON);
		actionList.Add(controller.L1_BUTTON);
		actionList.Add(controller.R1_BUTTON);
		actionList.Add(controller.SELECT_BUTTON);
		actionList.Add(controller.R2_BUTTON);
	}
	public override void RefreshLayout()
	{
	}
	#endregion
}
