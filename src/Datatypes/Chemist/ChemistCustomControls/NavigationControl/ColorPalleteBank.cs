/*
 * Holds two palette assets, a default one and a shop one.
 */
using UnityEngine;

public class ColorPalleteBank : MonoBehaviour
{
    public ColorPalleteSO defaultColorPallete;
    public ColorPalleteSO shopColorPallete;
}
