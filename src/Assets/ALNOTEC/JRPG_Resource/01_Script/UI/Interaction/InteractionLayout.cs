/*
 * Lays out InteractionButtons in one pool row, 18 units apart, and reacts to hover. The hovered
 * button shows at full style and its nearest neighbours show dimmed through
 * SetInteractionButtonState. Every other button hides, and the shared text label switches to the
 * hovered button's animation ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InteractionEnum;

public class InteractionLayout : ChemistCustomListLayout
{
	[SerializeField] protected InteractionTextInfo interactionTextInfo;
	protected const int INTERACTION_BUTTON_OFFSET_X = 18;

	#region Override Method
	public override void InitChemistCustomLayout() {
		base.InitChemistCustomLayout();

		// Each pooled column starts as a TALK button indexed by its column and reports hover to
		// SetInteractionButton.
		for (int i = 0; i < col; i++)
		{
			InteractionButton temp = (InteractionButton)GetButtonPool[i, 0];
			temp.SetInteractionButton(InteractionEnum.NpcInteractionType.TALK, i);
			temp.OnButtonHovered += SetInteractionButton;
		}
	}

	protected virtual void SetInteractionButton(System.Object sender, System.EventArgs e) {

		InteractionButton temp = (InteractionButton)sender;

		int id = temp.interactionID;
		string interactID = temp.interactionAnimID;

		// Hiding every column first means only the hovered button and its chosen neighbours stay
		// visible.
		for (int i = 0; i < col; i++)
		{
			GetButtonPool[i, 0].Hide();
		}

		temp.Show();
		// The first slot shows the next two to its right, the last slot shows the two to its left,
		// and a middle slot shows one on each side. With col 5, hovering 0 shows 0, 1 (state 1)
		// and 2 (state 2), while hovering 3 shows 2, 3 and 4.
		if (id == 0)
		{
			InteractionButton tempN1 = (InteractionButton)GetButtonPool[id + 1, 0];
			tempN1.Show();
			tempN1.SetInteractionButtonState(1);

			if ((id + 2) < col)
			{
				InteractionButton tempN2 = (InteractionButton)GetButtonPool[id + 2, 0];
				tempN2.Show();
				tempN2.SetInteractionButtonState(2);
			}
		}
		else if (id == col - 1)
		{
			InteractionButton tempN1 = (InteractionButton)GetButtonPool[id - 1, 0];
			tempN1.Show();
			tempN1.SetInteractionButtonState(1);

			if ((id - 2) >= 0)
			{
				InteractionButton tempN2 = (InteractionButton)GetButtonPool[id - 2, 0];
				tempN2.Show();
				tempN2.SetInteractionButtonState(3);
			}
		}
		else
		{
			InteractionButton tempN1 = (InteractionButton)GetButtonPool[id - 1, 0];
			tempN1.Show();
			tempN1.SetInteractionButtonState(1);

			InteractionButton tempN2 = (InteractionButton)GetButtonPool[id + 1, 0];
			tempN2.Show();
			tempN2.SetInteractionButtonState(1);
		}

		interactionTextInfo.ChangeText(interactID);
	}

	#endregion

	#region Interaction Method
	public void InitInteractionLayout(List<InteractionEnum.NpcInteractionType> _interactionList) {

		for (int i = 0; i < col; i++)
		{
			GetButtonPool[i, 0].Hide();
		}

		InteractionButton button = null;
		Vector3 pos = StaticParameter.VECTOR_ZERO;

		// col is set to the list length, so hover handling and later loops only cover the given
		// actions.
		col = _interactionList.Count;
		totalList = col;

		for (int i = 0; i < _interactionList.Count; i++)
		{
			button = (InteractionButton)GetButtonByPosition(i, 0);
			// Only the first three buttons start visible, matching the three shown when slot 0 is
			// hovered.
			if (i < 3) button.Show();

			pos = button.transform.localPosition;
			// For example, slot 2 sits at x 36.
			pos.x = (i * INTERACTION_BUTTON_OFFSET_X);
			
			button.SetButtonID((int)_interactionList[i]);
			button.transform.localPosition = pos;

			// This call comes after the position is set because SetInteractionButton records the
			// button's rest positions from it.
			button.SetInteractionButton(_interactionList[i], i);
		}

		UpdateMaxContainerSize();
	}
	#endregion
}
