/*
 * Shows the icon for one input action's binding, taken from its device bindings when _temp is 0 or
 * its key bindings when _temp is 1, and keeps the action for later lookup; each Set hides the hint
 * object that ShowHintInfo reveals.
 */
using UnityEngine;
using UnityEngine.U2D;
using InControl;

public class ControllerInfoButton : ChemistCustomButton
{
	#region VARIABLE
	private PlayerAction playerAction;
	#endregion

	#region SERIALIZE FIELD
	[SerializeField]
	tk2dSprite icon;

	[SerializeField]
	GameObject bindHintInfo;
    #endregion

	#region PROPERTIES
	public PlayerAction GetPlayerAction
	{
		get
		{
			return playerAction;
		}
	}
	#endregion

	#region METHODS
	public void Set(PlayerAction _action, int _temp)
	{
		// BLANK marks that no matching binding was found; the loops don't stop early, so the last
		// matching binding decides the icon.
		string iconSprName = "BLANK";

		if(_temp == 0)
		{
			foreach (var item in _action.Bindings)
			{
				if(item.BindingSourceType == BindingSourceType.DeviceBindingSource)
				{
					iconSprName = ControllerManager.GET_CONTROLLER_SPRITE(((InControl.DeviceBindingSource)item).Control.ToString());
				}
			}
		}
		else if(_temp == 1)
		{
			foreach (var item in _action.Bindings)
			{
				if(item.BindingSourceType == BindingSourceType.KeyBindingSource)
				{
					iconSprName = ControllerManager.GET_CONTROLLER_SPRITE(item.Name);
				}
			}
		}
		
		playerAction = _action;
		this.bindHintInfo.SetActive(false);
		// With no match, or any other _temp, the icon is left as it was rather than hidden.
		if(iconSprName != "BLANK")
		{
			this.icon.gameObject.SetActive(true);
			this.icon.SetSprite(iconSprName);
		}
	}

	public void ShowHintInfo()
	{
		this.bindHintInfo.SetActive(true);
	}
	#endregion
}
