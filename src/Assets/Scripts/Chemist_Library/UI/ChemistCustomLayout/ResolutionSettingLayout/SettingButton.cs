/*
 * Base for left/right setting rows. It holds two page arrows, presses the one matching the sign of
 * the step, shows the arrows while the cursor is on the row and updates them with the button.
 * Subclasses override SetSettings to apply a value and LoadSettings to redraw, calling base first
 * for the arrow feedback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;


public class SettingButton : ChemistCustomButton
{
    [SerializeField]
    protected ChemistPageButton leftArrow;
    [SerializeField]
    protected ChemistPageButton rightArrow;
    
    // EVENT LISTENER
    public EventHandler OnSettingsChange;
    
    public virtual void SetSettings(int _x)
    {
        // Only the sign matters: -2 presses the left arrow once, and 0 presses neither.
        if(_x < 0)
        {
            leftArrow.Press();
        }
        
        if(_x > 0)
        {
            rightArrow.Press();
        }
    }
    
    /// <summary>
    /// Empty here; subclasses redraw their label from current settings.
    /// </summary>
    public virtual void LoadSettings()
    {
        
    }
    
    public override void ChemistButtonUpdate ()
    {
        base.ChemistButtonUpdate ();
        
        // The arrows update through this button's update call rather than their own.
        leftArrow.ChemistPageButtonUpdate();
        rightArrow.ChemistPageButtonUpdate();
    }
    
	public override void OnCursorIn (bool withSFX = true)
	{
		// Arrows are visible only while the cursor is on this row; OnCursorLeave hides them again.
		base.OnCursorIn (withSFX);
        
        leftArrow.Show();
        rightArrow.Show();
	}

	public override void OnCursorLeave ()
	{
		base.OnCursorLeave ();
		
        leftArrow.Hide();
        rightArrow.Hide();
	}
    
}
