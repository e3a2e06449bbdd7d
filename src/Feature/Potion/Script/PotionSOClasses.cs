/*
 * Plain serializable records: one grid cell's on/off flag, and an element paired with a count.
 */
using System;
using UnityEngine;

[Serializable]
public class PotionFragment
{
    public int row;
    public int col;
    public bool value;
}

[Serializable]
public class PotionElement
{
    public ItemEnum.ItemProps element;
    public int count;
}
