/*
 * ScriptableObject asset listing a region's mound candidate positions and sprites, which picks a
 * random subset of totalSpawn positions once per Reset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Mound Data", fileName = "MoundData_")]
public class MoundData : ScriptableObject
{
    public GlobalEnum.MapRegion mapRegion;
    public ItemIDData itemIDData;
    public int totalSpawn;

    public List<Vector3> Positions;
    public List<Vector3> currentPositions;

    [Header("Sprites")]
    public string defaultSpriteName;
    public List<string> listSprite;

    /// <summary>
    /// Not marked for serialization, so only Reset clears it.
    /// </summary>
    private bool hasInit;
    /// <summary>
    /// Returns the same list on every call until Reset. When currentPositions is empty, it copies
    /// Positions and removes random entries until totalSpawn remain. For example, 8 positions and
    /// totalSpawn 3 lead to 5 removals. When totalSpawn is at least the count, nothing is removed.
    /// </summary>
    public List<Vector3> GetRandomPositions()
    {
        if (hasInit) return currentPositions;
        hasInit = true;

        if (currentPositions == null || currentPositions.Count == 0)
        {
            for (int i = 0; i < Positions.Count; i++)
            {
                currentPositions.Add(Positions[i]);
            }

            for (int i = 0; i < Positions.Count - totalSpawn; i++)
            {
                int rndIndex = Random.Range(0, currentPositions.Count);
                currentPositions.RemoveAt(rndIndex);
            }
        }
        return currentPositions;
    }
    /// <summary>
    /// Call this before a new pick. It leaves currentPositions non-null and empty, which
    /// GetRandomPositions needs in order to Add.
    /// </summary>
    public void Reset()
    {
        hasInit = false;
        if (currentPositions != null)
            currentPositions.Clear();
        else
            currentPositions = new List<Vector3>();
    }
}
