using UnityEngine;
using UnityEngine.UI;
using ChemistGameLib;

public class TownHallUI : UpgradeUI
{
}
