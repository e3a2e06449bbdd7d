/*
 * Declares StaminaBarHUD, a ChemistBarUI subtype that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaBarHUD : ChemistBarUI {
    
}
