/*
 * Shows a label for whatever the player can interact with: the NPC's name when the ID parses to a
 * non-zero NpcID, otherwise a localized string. isActive tracks whether the label is shown.
 */
using System;
using TMPro;
using UnityEngine;
using NPCEnum;

public class InteractionInfo : ChemistCustomButton
{
	[SerializeField] private TextMeshProUGUI interactTextInfo;
	[HideInInspector] public bool isActive;

	/// <summary>
	/// Shows the label and marks it active without changing its text; the argument is never read.
	/// </summary>
	public void Set(IInteractiveObject _interactObject) {
		this.gameObject.SetActive(true);
		this.isActive = true;
	}

	public override void OnCursorIn(bool withSFX = true)
	{
		base.OnCursorIn(false);
	}

	public override void OnCursorLeave()
	{
		base.OnCursorLeave();
	}

	public void Set(string _interactID) {
		this.gameObject.SetActive(true);

		// A failed parse yields 0, so non-NPC IDs take the localized-text branch.
		NpcID npcID = Enum.TryParse(_interactID, out npcID) ? npcID : 0;
		if ((int)npcID == 0)
		{
			this.interactTextInfo.text = GetInteractionText(_interactID);
		}
		else {
			this.interactTextInfo.text = NPCManager.GET_NPC_DATA(npcID).GetNPCName;
		}

		this.isActive = true;
	}

	public override void Hide()
	{
		base.Hide();
		this.isActive = false;
	}

	private string GetInteractionText(string _interactID) {
		string ret = "";

		// "DOG" shows the player's dog name; any other ID reads the key "Interaction/" plus that
		// ID.
		if (_interactID == "DOG") {
			ret = PlayerData.GetDogNameNoColor;
		} else {
			ret = FungsiJagat.GetLocalizeText("Interaction/" + _interactID);
		}

		return ret;
	}
}
