/*
 * Fills the keyboard-setting panel with key icons and a localized header for the given preset.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class KeyboardSettingInfo : MonoBehaviour
{
    [SerializeField] private Transform keyContainer;
    [SerializeField] private TextMeshProUGUI headerTxt;
    private KeyboardSettingButton[] keyboardSettingAr;
    
    private void Awake()
    {
        // Caches the child buttons once; Set relies on Awake having run.
        keyboardSettingAr = keyContainer.GetComponentsInChildren<KeyboardSettingButton>();
    }
    
    public void Set(int _type = 0)
    {
        List<string> keySprite = ControllerManager.GET_KEYBOARD_SPRITE(_type);
        // Buttons and sprite names are paired by index, so the list from GET_KEYBOARD_SPRITE needs
        // at least one entry per button.
        for(int i = 0; i < keyboardSettingAr.Length; i++)
        {
            keyboardSettingAr[i].SetKeyboardIcon(keySprite[i]);
        }
        
        string headerText = "UI/UI_JOURNAL_KEYBOARD_1";
        // Only type 1 uses the second header; every other value, including 2, uses the first.
        if(_type == 1)
            headerText = "UI/UI_JOURNAL_KEYBOARD_2";
        
        headerTxt.text = FungsiJagat.GetLocalizeText(headerText);
    }
}
