/*
 * Shows one of two movement types and keeps ControllerManager's keyboard movement setting in step.
 * ChangeMovementType steps with wraparound, SetMovementType applies a given value, and
 * RefreshMovementType only redraws from ControllerManager.keyboardMovementType without writing it
 * back.
 */
using UnityEngine;
using InControl;

public class KeyboardSetMovementLayout : ChemistButtonLayoutData
{
    [SerializeField] private GameObject[] movementTypeAr;
    [SerializeField] private GameObject arrowContainer;
    private int currentMovementType;
    
	public void ChangeMovementType (int _x)
	{
		// Wraps over two types: 1 + 1 gives 0 and 0 - 1 gives 1.
		currentMovementType += _x;
		if(currentMovementType < 0)
		{
			currentMovementType = 1;
		}
		else if(currentMovementType > 1)
		{
			currentMovementType = 0;
		}
        
        movementTypeAr[0].SetActive(currentMovementType == 0? true:false);
        movementTypeAr[1].SetActive(currentMovementType == 1? true:false);
        
		ControllerManager.SET_KEYBOARD_MOVEMENT (currentMovementType);
	}
    
    public void SetMovementType (int _x)
    {
        // Taken as given: a value other than 0 or 1 hides both objects and is still passed to
        // ControllerManager.
        currentMovementType = _x;
        movementTypeAr[0].SetActive(currentMovementType == 0? true:false);
        movementTypeAr[1].SetActive(currentMovementType == 1? true:false);
        ControllerManager.SET_KEYBOARD_MOVEMENT (currentMovementType);
    }
    
    public void RefreshMovementType()
    {
        currentMovementType = ControllerManager.keyboardMovementType;
        movementTypeAr[0].SetActive(currentMovementType == 0? true:false);
        movementTypeAr[1].SetActive(currentMovementType == 1? true:false);
    }

    public override void DisableLayout()
    {
        base.DisableLayout();
        arrowActive = false;
    }
    
    /// <summary>
    /// Write-only arrow toggle; DisableLayout turns it off.
    /// </summary>
    public bool arrowActive
    {
        set{ arrowContainer.SetActive(value);}
    }
}
