/*
 * Grid button that shows a dialog entry's NPC ID string as the name and its localized line as the
 * content.
 */
using TMPro;
using UnityEngine;

public class EventDialogList : ChemistCustomButton
{
    [SerializeField] TextMeshProUGUI nameTxt = default;
    [SerializeField] TextMeshProUGUI contentTxt = default;

    public void Set(DialogData _dialogData)
    {
        nameTxt.text = _dialogData.npcIDString;

        contentTxt.text = _dialogData.GetLocalizeDialog;
    }
}
