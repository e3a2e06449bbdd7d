/*
 * Shows which keyboard preset is active (0, 1 or custom 2) by enabling one of three objects in
 * movementTypeAr, and passes the choice to ControllerManager. SetKeyboardType steps and wraps
 * between the two fixed presets and raises OnKeyboardSetChange with the new index as sender.
 * ChangeToCustom selects 2 without raising it. LoadKeyboardType applies the saved setting when the
 * menu opens.
 */
using UnityEngine;
using InControl;
using System;

public class KeyboardSetLayout : ChemistButtonLayoutData
{
    [SerializeField] private GameObject[] movementTypeAr;
    [SerializeField] private GameObject arrowContainer;
    private int currentKeyboardType;
    
    public EventHandler OnKeyboardSetChange; 
    
    public void LoadKeyboardType()
    {
        currentKeyboardType = SettingsManager.GET_SETTING_DATA.KEYBOARD_SETTING_TYPE;
        if(currentKeyboardType == 2)
        {
            ChangeToCustom();
        }
        else
        {
            // SetKeyboardType adds its argument, so passing 0 reapplies the saved preset 0 or 1
            // and still raises the change event.
            SetKeyboardType(0);
        }
    }
    
    public void SetKeyboardType(int _x)
    {
        currentKeyboardType += _x;
        // Wraps over the two fixed presets: 1 + 1 gives 0 and 0 - 1 gives 1; from custom 2, -1
        // gives 1 and +1 wraps 3 to 0.
        if(currentKeyboardType < 0)
        {
            currentKeyboardType = 1;
        }
        else if(currentKeyboardType > 1)
        {
            currentKeyboardType = 0;
        }
        
        movementTypeAr[0].SetActive(currentKeyboardType == 0? true:false);
        movementTypeAr[1].SetActive(currentKeyboardType == 1? true:false);
        movementTypeAr[2].SetActive(false);
        
        ControllerManager.SET_KEYBOARD_CONTROL_TYPE(currentKeyboardType);
        
        if(OnKeyboardSetChange != null)
		{
			OnKeyboardSetChange(currentKeyboardType, EventArgs.Empty);
		}
    }
    
    public void ChangeToCustom()
    {
        movementTypeAr[0].SetActive(false);
        movementTypeAr[1].SetActive(false);
        movementTypeAr[2].SetActive(true);
        ControllerManager.SET_KEYBOARD_CONTROL_TYPE(2);
    }
    
    public override void DisableLayout()
    {
        base.DisableLayout();
        arrowActive = false;
    }
    
    /// <summary>
    /// Write-only; shows or hides the side arrows, and is turned off whenever the layout is
    /// disabled.
    /// </summary>
    public bool arrowActive
    {
        set{ arrowContainer.SetActive(value);}
    }
    
}
