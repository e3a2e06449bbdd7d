/*
 * A diagnosis action button that adds nothing to ChemistCustomButton.
 */
using UnityEngine;


public class DiagnoseActionButton : ChemistCustomButton
{
    
}
