/*
 * Holds a column and row pair, which stays zero unless given to the constructor.
 */
using UnityEngine;

public class PotionCraftPuzzlePattern
{
    public int col, row;

    public PotionCraftPuzzlePattern()
    {
        
    }

    public PotionCraftPuzzlePattern(int _col, int _row)
    {
        col = _col;
        row = _row;
    }
}
