/*
 * Health bar that takes all its behaviour from ChemistBarUI and adds no members.
 */
using UnityEngine;

public class HpBarHUD : ChemistBarUI
{
}
