/*
 * Row button showing the key bound to an input action and the state of a rebinding: ready, error,
 * or reset back to the key icon. Set(PlayerAction) finds the key binding to show, while Set(Key)
 * shows a given key directly.
 */
using UnityEngine;
using InControl;
using TMPro;
using UnityEngine.U2D;

public class KeyboardBindingList : ChemistCustomButton
{
    #region SERIALIZE FIELD
    [SerializeField]
    tk2dBaseSprite bindingReadyBG;
    [SerializeField]
    tk2dBaseSprite bindingErrorBG;
    [SerializeField]
    tk2dSprite icon;
	[SerializeField]
	GameObject bindHintInfo;
	[SerializeField]
	TextMeshProUGUI textInfo;
    #endregion

	#region VARIABLE
	PlayerAction playerAction;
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
	/// <summary>
	/// Returns with nothing changed for a null action or one without a key binding; otherwise the
	/// last KeyBindingSource in the list is shown.
	/// </summary>
	public void Set(PlayerAction _action)
	{
		if(_action == null)
			return;

		BindingSource bind = null;
		int bindingCount = _action.Bindings.Count;
		for(int i =0; i<bindingCount; i++)
		{
			if(_action.Bindings[i] is KeyBindingSource)
			{
				bind = _action.Bindings[i];
			}
		}

		if(bind == null)
			return;
		string fileName = ControllerManager.GET_CONTROLLER_SPRITE(bind.Name);
		this.icon.SetSprite(fileName);
		bindingReadyBG.gameObject.SetActive(false);
		bindingErrorBG.gameObject.SetActive(false);
	}

	public void Set(Key _key)
	{
		string fileName = ControllerManager.GET_CONTROLLER_SPRITE(_key.ToString());
		this.icon.SetSprite(fileName);
		bindingReadyBG.gameObject.SetActive(false);
		bindingErrorBG.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the icon, and neither Set overload turns it back on, so ResetBindingList is needed to
	/// bring it back.
	/// </summary>
	public void BindingReady()
	{
		bindingReadyBG.gameObject.SetActive(true);
		this.icon.gameObject.SetActive(false);
		bindingErrorBG.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only turns the error background on; the ready background stays as BindingReady left it.
	/// </summary>
	public void BindingError()
	{
		bindingErrorBG.gameObject.SetActive(true);
	}

	public void ResetBindingList()
	{
		bindingReadyBG.gameObject.SetActive(false);
		bindingErrorBG.gameObject.SetActive(false);
		this.icon.gameObject.SetActive(true);
	}

	public void SetText(string _text)
	{
		this.textInfo.text = _text;
	}
	#endregion
}
