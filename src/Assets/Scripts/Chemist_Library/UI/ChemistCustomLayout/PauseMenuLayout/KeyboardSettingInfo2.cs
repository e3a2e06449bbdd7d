/*
 * Read-only summary panel that mirrors ControllerManager's keyboard setup: each in-game action's
 * binding, the active preset (0, 1 or custom 2) and the movement type.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;

public class KeyboardSettingInfo2 : MonoBehaviour
{
    [SerializeField] private Transform keyContainer;
    [SerializeField] private GameObject[] keyboardTypeAr;
    [SerializeField] private GameObject[] movementTypeAr;
    private KeyboardBindingList[] keyboardBindAr;
    
    private void Awake()
    {
        // Caches the binding rows once; Refresh relies on Awake having run.
        keyboardBindAr = keyContainer.GetComponentsInChildren<KeyboardBindingList>();
    }
    
    public void Refresh()
    {
        List<PlayerAction> actionAr = ControllerManager.GET_INGAME_KEYBOARD_CONFIG_LIST;
        // Indexed by action, so the panel needs at least as many binding rows as there are in-game
        // actions; extra rows keep their old content.
        for(int i = 0 ; i < actionAr.Count ; i++)
        {
            keyboardBindAr[i].Set(actionAr[i]);
        }

        int t = ControllerManager.keyboardSettingsType;
        // One preset object is shown for values 0–2; any other value hides all three.
        keyboardTypeAr[0].SetActive(t == 0);
        keyboardTypeAr[1].SetActive(t == 1);
        keyboardTypeAr[2].SetActive(t == 2);
        
        int m = ControllerManager.keyboardMovementType;
        movementTypeAr[0].SetActive(m == 0? true:false);
        movementTypeAr[1].SetActive(m == 1? true:false);
    }
}
