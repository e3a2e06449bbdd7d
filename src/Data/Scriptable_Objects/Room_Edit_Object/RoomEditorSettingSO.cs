/*
 * Editor asset for the room grid: camera size, grid origin and dimensions, exit cells, the
 * starting bed, and a list of per-level grid layouts. Each upgrade's level is kept equal to its
 * index in the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Room Object", menuName = "Chemist/Room Object/Room Editor Setting SO")]
public class RoomEditorSettingSO : ScriptableObject
{
    public float editorCameraOrthoSize = 180f;

    public bool useCursorCamera;

    public Vector2 gridPos;

    public int gridWidth = 12; // width
    public int gridHeight = 10; // height

    public int gridSize = 32;

    public List<RoomEditorUpgrade> roomEditorUpgrade;

    public List<Vector2Int> exitGrid;

    public RoomObjectSO initialBedRoomObj;

    public Vector2Int initialBedPos;
    public Vector2Int initialBedSpawnGridPos;

    public void AddRoomUpgrade()
    {
        RoomEditorUpgrade _temp = new RoomEditorUpgrade();
        // The level is set to the count before Add, so the new entry's level equals its index.
        _temp.level = roomEditorUpgrade.Count;
        _temp.ResizeArray(gridHeight, gridWidth);
        roomEditorUpgrade.Add(_temp);
    }

    public void RemoveRoomUpgrade(int index)
    {
        roomEditorUpgrade.RemoveAt(index);

        // Renumbers every remaining entry after the removal, so levels stay 0..Count-1 with no
        // gaps.
        for (int i = 0; i < roomEditorUpgrade.Count; i++)
        {
            roomEditorUpgrade[i].level = i;
        }
    }
}
