/*
 * Sparse colour grid stored as a list of row/column/colour entries. SetValue inserts or overwrites
 * an entry and keeps the list sorted by row, then by column. GetValue finds an entry by a linear
 * search over the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "ColorPallete", menuName = "Chemist/Color Pallete SO")]
public class ColorPalleteSO : ScriptableObject
{
    public ColorPalleteSO()
    {
        colorPalleteArray = new List<ColorElement>();
    }
    public List<ColorElement> colorPalleteArray;

    /// <summary>
    /// A missing cell and an empty palette both return new Color(), with all four channels zero.
    /// </summary>
    public Color GetValue(int row, int col)
    {
        if (colorPalleteArray == null || colorPalleteArray.Count == 0)
        {
            return new Color();
        }
        ColorElement data = colorPalleteArray.Find(x => x.row == row && x.col == col);
        if (data == null)
        {
            return new Color();
        }
        return data.color;
    }
    /// <summary>
    /// Overwrites the first entry matching this row and column. A cell stays unique as long as
    /// entries are only added through this method.
    /// </summary>
    public void SetValue(int row, int col, Color setColor)
    {
        if (colorPalleteArray == null)
        {
            colorPalleteArray = new List<ColorElement>();
        }
        ColorElement data = colorPalleteArray.Find(x => x.row == row && x.col == col);
        if (data == null)
        {
            ColorElement add = new ColorElement();
            add.row = row;
            add.col = col;
            add.color = setColor;
            colorPalleteArray.Add(add);
        }
        else
        {
            data.color = setColor;
        }
        // Re-sorts after every set. For example, entries (1,0) and (0,2) plus a new (0,1) become
        // (0,1), (0,2), (1,0).
        colorPalleteArray.Sort((x, y) =>
        {
            int compare = x.row.CompareTo(y.row);
            if (compare == 0)
            {
                compare = x.col.CompareTo(y.col);
            }
            return compare;
        });
    }
}

[Serializable]
public class ColorElement
{
    public int row;
    public int col;
    public Color color;
}
