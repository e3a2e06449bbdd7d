/*
 * A MonoBehaviour declaring a private static PotionCraftDataSO list shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotionCraftDataPool : MonoBehaviour
{
    private static List<PotionCraftDataSO> potionCraftDataPool;
}
