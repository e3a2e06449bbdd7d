/*
 * Stores one upgrade level's grid as a flat list of row/column/type cells that the editor can
 * serialize. Lookups search the list linearly.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RoomEditorUpgrade
{
    public int level;
    public Vector2 editorCameraPos;

    public List<GridElement> serializeArray;

    public GridType GetValue(int y, int x)
    {
        // GridElement is a class, so Find returns null for a cell that isn't in the list. Reading
        // or setting `.value` then throws NullReferenceException.
        return serializeArray.Find(a => a.row == y && a.col == x).value;
    }

    public void SetValue(int y, int x, GridType val)
    {
        serializeArray.Find(a => a.row == y && a.col == x).value = val;
    }

    public void ResizeArray(int gridHeight, int gridWidth)
    {
        // Replaces the list and drops any earlier values. It rebuilds the grid in row-major order
        // with every cell set to NONE.
        serializeArray = new List<GridElement>();
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            {
                serializeArray.Add(new GridElement { row = i, col = j, value = GridType.NONE });
            }
        }
    }

    public void ResetArray()
    {
        for (int i = 0; i < serializeArray.Count; i++)
        {
            serializeArray[i].value = GridType.NONE;
        }
    }
}

[System.Serializable]
public class GridElement
{
    public int row;
    public int col;
    public GridType value;
}
