using UnityEngine;

public class InventoryByCategoryLayout : InventoryLayout
{
}
