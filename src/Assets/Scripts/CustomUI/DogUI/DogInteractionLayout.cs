/*
 * A row of dog interaction buttons. Init gives each pooled button a placeholder PET type and a
 * hover handler. InitInteractionLayout hides the buttons, shrinks col to the list length and
 * places button i at x = i * 18. Four entries therefore sit at 0, 18, 36 and 54.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogInteractionLayout : InteractionLayout
{
    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();
        for (int i = 0; i < col; i++)
        {
            InteractionButton _button = (InteractionButton)GetButtonPool[i,0];
            _button.SetInteractionButton(InteractionEnum.DogInteractionType.PET, i);
            _button.OnButtonHovered = SetInteractionButton;
        }
    }

    public void InitInteractionLayout(List<InteractionEnum.DogInteractionType> _interactionList)
    {
        for (int i = 0 ; i < col ; i++)
        {
            // Hiding uses the old col before it is overwritten, so each button from the previous
            // build is cleared.
            GetButtonByPosition(i, 0).Hide();
        }

        InteractionButton _button = null;
        Vector3 _menuPosition = StaticParameter.VECTOR_ZERO;
        col = _interactionList.Count;
        totalList = col;

        for (int i = 0; i < _interactionList.Count; i++)
        {
            _button = (InteractionButton)GetButtonByPosition(i, 0);

            // Only the first three buttons are shown here; later ones are positioned and typed but
            // stay hidden.
            if(i < 3)
            {
                _button.Show();
            }

            _menuPosition = _button.transform.localPosition;
            _menuPosition.x = i * 18;

            // The button id is the enum value, which DogInteractionUI switches on.
            _button.SetButtonID((int) _interactionList[i]);
            _button.transform.localPosition= _menuPosition;
            _button.SetInteractionButton(_interactionList[i], i);
        }

        UpdateMaxContainerSize();
    }
}
