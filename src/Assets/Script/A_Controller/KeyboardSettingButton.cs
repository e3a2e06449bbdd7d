/*
 * Lets other code put any named tk2d sprite on this button's icon.
 */
using UnityEngine;

public class KeyboardSettingButton : MonoBehaviour
{
	#region DATA
	[SerializeField] private tk2dSprite icon;
	#endregion

	#region METHOD
	public void SetKeyboardIcon (string _icon)
	{
		icon.SetSprite (_icon);
	}
	#endregion
}
