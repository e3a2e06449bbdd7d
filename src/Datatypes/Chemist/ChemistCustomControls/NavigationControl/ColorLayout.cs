/*
 * Rebuilds a grid of ColorButtons from a color list and later updates their lock overlays from a
 * parallel list of flags. Both methods walk the grid row by row and left to right, so list index i
 * maps to the same cell in each, and RefreshLockState relies on the rows set by InitColorLayout.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorLayout : ChemistGridUILayout
{
    public void InitColorLayout(List<Color> _colorList)
    {   
        ClearButtons();

        // Gives enough rows to hold every color: 10 colors in 4 columns give 3 rows and 12 cells,
        // and the last 2 are hidden. An empty list gives 0 rows.
        row = Mathf.CeilToInt((float)_colorList.Count / col);
        CreateButtons();

        int _indexCounter = 0;

        for(int _y = 0; _y < row; _y++)
        {
            ColorButton _button;

            for(int _x = 0; _x < col; _x++)
            {
                _button = (ColorButton)GetButtonByPosition(_x, _y);

                if(_indexCounter < _colorList.Count)
                {
                    _button.SetColor(_colorList[_indexCounter]);
                    _button.buttonActive = true;
                    _button.SetButtonID(_indexCounter);
                    _indexCounter++;
                }
                else
                {
                    // Spare cells get ID -100 and are deactivated and hidden, so they are neither
                    // drawn nor selectable.
                    _button.SetButtonID(-100);
                    _button.buttonActive = false;
                    _button.gameObject.SetActive(false);
                }
            }
        }
    }

    public void RefreshLockState(List<bool> _lockedList)
    {
        int _indexCounter = 0;

        for(int _y = 0; _y < row; _y++)
        {
            ColorButton _button;

            for(int _x = 0; _x < col; _x++)
            {
                _button = (ColorButton)GetButtonByPosition(_x, _y);

                // Cells past the end of the lock list keep their current state, and flags beyond
                // the grid's cells are ignored.
                if(_indexCounter < _lockedList.Count)
                {
                    _button.isLocked = _lockedList[_indexCounter];
                    _indexCounter++;
                }
            }
        }
    }
}
