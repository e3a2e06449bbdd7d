/*
 * Grid layout that collects the controller's actions into a list and shows a preset description
 * through KeyboardSettingInfo. InitChemistCustomLayout has to run first: it takes the controller
 * from ControllerManager, fills the list in a fixed order and shows the current settings type.
 * ChangeKeyboardControl toggles the preset, and GetSelectedKeyboardID returns it.
 */
using System.Collections.Generic;
using InControl;

public class KeyboardControlLayout : ChemistGridUILayout
{
	private List<PlayerAction> actionList;
    public ControllerActions controller{ get; set; }
    public List<ControllerInfoButton> controllerList;
    
    [UnityEngine.SerializeField]
    private KeyboardTypeButton keyboardTypeButton;
    [UnityEngine.SerializeField]
    private int currentControlID;
    [UnityEngine.SerializeField]
    private KeyboardSettingInfo keyboardSettingInfo;
    
	public override void InitChemistCustomLayout ()
	{
		base.InitChemistCustomLayout ();
        
        controller = ControllerManager.GET_CONTROLLER;
        
        // Twelve actions in a fixed order: four directions, three face buttons, then START, L1,
        // R1, SELECT and R2.
        actionList = new List<PlayerAction>();
        actionList.Add (controller.Up);
        actionList.Add (controller.Down);
        actionList.Add (controller.Left);
        actionList.Add (controller.Right);
        
        actionList.Add (controller.PETAK);
        actionList.Add (controller.SILANG);
        actionList.Add (controller.SEGITIGA);
        
        actionList.Add (controller.START_BUTTON);
        actionList.Add (controller.L1_BUTTON);
        actionList.Add (controller.R1_BUTTON);
        actionList.Add (controller.SELECT_BUTTON);
        actionList.Add (controller.R2_BUTTON);
        
        currentControlID = ControllerManager.GET_CURRENT_SETTINGS_TYPE;
        keyboardSettingInfo.Set(currentControlID);
    }
	
	public void ChangeKeyboardControl()
	{
		// Any value other than 0 becomes 0, so a stored type of 2 toggles to 0, not 1.
		if(currentControlID == 0)
		{
			currentControlID = 1;
		}
		else
		{
			currentControlID = 0;
		}
		
		keyboardSettingInfo.Set(currentControlID);
	}
	
    public int GetSelectedKeyboardID
    {
    	get
		{
			return currentControlID;
		}
    }
}
