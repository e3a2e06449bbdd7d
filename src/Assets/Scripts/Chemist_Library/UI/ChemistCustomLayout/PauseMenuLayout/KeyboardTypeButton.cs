/*
 * Button label that names preset A for type 0 and preset B for any other type, read from
 * localization each time it is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardTypeButton : ChemistCustomButton
{
    [SerializeField]
    private TextMeshProUGUI typeTxt;
    
	public void ChangeType(int _type)
    {
        // Any non-zero value, including custom 2, shows the second label.
        if(_type == 0)
            typeTxt.text = GetTypeA;
        else
            typeTxt.text = GetTypeB;
    }
    
    private string GetTypeA
    {
        get{ return FungsiJagat.GetLocalizeText("UI/UI_JOURNAL_KEYBOARD_1");}
    }
    private string GetTypeB
    {
        get{ return FungsiJagat.GetLocalizeText("UI/UI_JOURNAL_KEYBOARD_2");}
    }
}
