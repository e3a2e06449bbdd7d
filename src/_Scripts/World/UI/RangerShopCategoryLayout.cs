/*
 * Adds nothing to the base grid layout; it serves as the type the ranger shop casts its category
 * layout to.
 */
using UnityEngine;

public class RangerShopCategoryLayout : ChemistGridUILayout
{
    
}
