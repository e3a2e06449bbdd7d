/*
 * Describes a puzzle piece as a 5×5 grid of on/off cells stored as a flat row/column list. The
 * shape kind comes from parsing the asset name, with SHAPE_1 as the fallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New Piece Shape", menuName = "Chemist/Potion/Piece Shape")]
public class PotionPieceSO : ScriptableObject
{
    public List<PotionFragment> pieceShape = new List<PotionFragment>();

    public ItemEnum.ItemPuzzleShape GetPuzzleShape
    {
        get
        {
            ItemEnum.ItemPuzzleShape _puzzle;
            if (!Enum.TryParse<ItemEnum.ItemPuzzleShape>(this.name, out _puzzle))
            {
                return ItemEnum.ItemPuzzleShape.SHAPE_1;
            }
            return _puzzle;
        }
    }

    /// <summary>
    /// Fills all 25 cells with value false. `i` becomes the column and `j` the row.
    /// </summary>
    public PotionPieceSO()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                pieceShape.Add(new PotionFragment { col = i, row = j, value = false });
            }
        }
    }

    public bool GetValue(int x, int y)
    {
        // Matches x against row and y against col. Coordinates outside 0–4 make Find return null,
        // so `.value` throws.
        return pieceShape.Find(a => a.row == x && a.col == y).value;
    }

    public void SetValue(int x, int y, bool val)
    {
        pieceShape.Find(a => a.row == x && a.col == y).value = val;
    }
}
