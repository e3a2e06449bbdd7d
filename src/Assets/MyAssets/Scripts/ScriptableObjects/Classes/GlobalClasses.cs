/*
 * Serializable data holders for inspector-edited assets: loot chances, integer ranges, ranges with
 * loot tables, and lists of sprites or vectors.
 */
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GlobalEnum;

[Serializable]
public class LootChance
{
    public ItemEnum.ItemID ItemID;
    public float Chance;
    public int Amount;
}

[Serializable]
public class MinMax
{
    [SerializeField] private int min;
    [SerializeField] private int max;

    /// <summary>
    /// The setters store values as given; nothing here keeps min at or below max.
    /// </summary>
    public int Min { get => min; set => min = value; }
    public int Max { get => max; set => max = value; }
}

[Serializable]
public class MinMaxNLoots
{
    [SerializeField] private int min;
    [SerializeField] private int max;
    [SerializeField] private CollectItems_Dict allLoots;
    [SerializeField] private List<int> medianLoots;

    public int Min { get => min; set => min = value; }
    public int Max { get => max; set => max = value; }
    public CollectItems_Dict AllLoots => allLoots;
    public List<int> MedianLoots => medianLoots;
}

[Serializable]
public class Sprites
{
    public List<Sprite> SpriteList;
    /// <summary>
    /// Starting with an empty list means SpriteList is not null for instances created in code.
    /// </summary>
    public Sprites() => SpriteList = new List<Sprite>();
}

[Serializable]
public class Vectors2
{
    public List<Vector2> Vector2List;

    public Vectors2() => Vector2List = new List<Vector2>();
    /// <summary>
    /// Keeps the list passed in rather than a copy, so changes through either reference are shared.
    /// </summary>
    public Vectors2(List<Vector2> param) => Vector2List = param;
    /// <summary>
    /// Copies the array's elements into a new list, so later changes to the array do not reach
    /// Vector2List.
    /// </summary>
    public Vectors2(Vector2[] param) => Vector2List = param.OfType<Vector2>().ToList();
}

[Serializable]
public class Vectors3
{
    public List<Vector3> Vector3List;
    public Vectors3() =>
        Vector3List = new List<Vector3>();
}
