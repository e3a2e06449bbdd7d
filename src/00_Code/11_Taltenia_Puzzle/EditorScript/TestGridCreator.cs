/*
 * Builds a preview of a potion piece on a 5 by 5 grid. Start first pools ten inactive blocks with
 * InitPiece, then SetPiece walks every cell of pieceData and places one pooled block for each
 * filled cell. CheckNeighboneighborhood tells each placed block which of its four sides border no
 * filled cell. InitPiece must run before SetPiece, because SetPiece only reuses blocks already in
 * blockList and creates none.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGridCreator : MonoBehaviour
{
    const int GRID_SIZE = 5;
    const int BLOCK_SIZE = 20;

    public PuzzleBlock blockPrefab;
    public List<PuzzleBlock> blockList;

    public PotionPieceSO pieceData;
    private void Start()
    {
        InitPiece();
        SetPiece();
    }

    public void InitPiece()
    {
        // InitPiece supplies ten blocks, so SetPiece can show up to ten filled cells before
        // running past the blocks it added.
        for(int i=0; i < 10; i++)
        {
            var temp = Instantiate(blockPrefab, transform);
            temp.gameObject.SetActive(false);
            blockList.Add(temp);
        }
    }

    public void SetPiece()
    {        
        int count = 0;       
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {                
                // count advances only on filled cells, so blocks are taken column by column: every
                // row of column 0, then column 1, and so on.
                if (pieceData.GetValue(i, j))
                {
                    var temp = blockList[count];
                    var pos = new Vector3();
                    // Cell (i, j) maps to local (i*20, -j*20), so rows grow downward; cell (2, 3)
                    // lands at (40, -60, 0).
                    pos.x = i * BLOCK_SIZE;
                    pos.y = j * -BLOCK_SIZE;
                    pos.z = 0;
                    temp.gameObject.SetActive(true);
                    temp.transform.localPosition = pos;

                    temp.col = i;
                    temp.row = j;
               
                    CheckNeighboneighborhood(temp, i, j);
                    count++;
                }                
            }
        }
    }

    private void CheckNeighboneighborhood(PuzzleBlock _temp,int _x , int _y)
    {        
        // Four flags in the order left, right, up, down. 1 means that side is on the grid edge or
        // next to an empty cell, and 0 means a filled cell adjoins it.
        var list = new List<int>();
        for(int i =0; i < 4; i++)
        {
            list.Add(1);
        }
        

        ///Left
        int left = _x - 1;
        if(left > -1)
        {
            if (pieceData.GetValue(left, _y))
            {
                list[0] = 0;
            }
        }

        ///Right
        int right = _x + 1;
        if (right < 5)
        {
            if (pieceData.GetValue(right, _y))
            {
                list[1] = 0;
            }
        }

        ///Up
        int up = _y - 1;
        if (up > -1)
        {
            if (pieceData.GetValue(_x, up))
            {
                list[2] = 0;
            }
        }

        //Down
        int down = _y + 1;
        if (down < 5)
        {
            if (pieceData.GetValue(_x, down))
            {
                list[3] = 0;
            }
        }

        _temp.SetOutline(list);
    }

    public void ResetBlock()
    {
        // Resets the first ten entries, the same count InitPiece adds.
        for(int i=0; i < 10; i++)
        {
            blockList[i].ResetBlock();
        }
    }

    
}
