/*
 * Rebuilds the grid with one row per dialog entry and hands each entry to the EventDialogList
 * button in column 0 of its row.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventDialogLayout : ChemistGridUILayout
{
    public void LoadDialog(List<DialogData> _dialogList)
    {
        ClearButtons();

        row = _dialogList.Count;

        CreateButtons();
        DialogData _dialogData;

        for (int i = 0; i < row; i++)
        {
            EventDialogList _eventDialogList = (EventDialogList)GetButtonByPosition(0, i);

            _dialogData = _dialogList[i];
            _eventDialogList.Set(_dialogData);
        }
    }
}
