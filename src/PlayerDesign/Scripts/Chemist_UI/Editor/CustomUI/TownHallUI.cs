/*
 * A town hall screen that keeps UpgradeUI's behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownHallUI : UpgradeUI
{
}
