/*
 * Shows a forbid sign for each element in the given props list. Indices 0 to 3 map to fire, water,
 * wind and earth, so the serialized list must hold at least four objects in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleElementHint : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> forbidSignList;

    public void Set(List<ItemEnum.ItemProps> _potionItemProps)
    {
        forbidSignList[0].SetActive(_potionItemProps.Contains(ItemEnum.ItemProps.FIRE));
        forbidSignList[1].SetActive(_potionItemProps.Contains(ItemEnum.ItemProps.WATER));
        forbidSignList[2].SetActive(_potionItemProps.Contains(ItemEnum.ItemProps.WIND));
        forbidSignList[3].SetActive(_potionItemProps.Contains(ItemEnum.ItemProps.EARTH));
    }
}
