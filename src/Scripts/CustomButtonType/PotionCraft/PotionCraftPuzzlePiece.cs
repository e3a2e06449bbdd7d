/*
 * Builds a puzzle piece on a 5 by 5 cell grid from a pool of PuzzleBlock children. Init fills the
 * pool once, then Set looks up the shape's cell data and places, positions and outlines one pooled
 * block per filled cell. PiecePlaced records the grid origin, which the column and row bound
 * properties add to each cell's offset. PieceRemove resets the blocks and moves the piece off
 * screen. Init must run before Set, PieceRemove or PieceOutlineHandler, because they all index
 * blockList.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotionCraftPuzzlePiece : ChemistCustomButton
{
    /// <summary>
    /// Spacing in local units between neighbouring blocks, and the unit for PuzzlePieceSize; it is
    /// serialized, so the inspector value replaces 21.
    /// </summary>
    [SerializeField]
    private int BLOCK_SIZE = 21;

    //Sprites Name
    private const string PIECE = "PIECE";
    private const string OUTLINE = "OUTLINE";
    private const string SHADOW = "SHADOW";
    private const string BLOCKS = "BLOCKS";
    //Sprites Name

    private const int GRID_SIZE = 5;

    /// <summary>
    /// Cell offsets that PieceSelected adds to posX and posY.
    /// </summary>
    private List<PotionCraftPuzzlePattern> pieceGridPattern;
    /// <summary>
    /// Grid origin stored by PiecePlaced; the bound properties add it to each filled cell's column
    /// and row.
    /// </summary>
    private int posX;
    private int posY;
    private ItemEnum.ItemPuzzleShape puzzleShape;
    private ItemEnum.ItemProps puzzleElement;
    private PotionPieceSO pieceData;
    [SerializeField]
    private PuzzleBlock blockPrefab;
    private List<PuzzleBlock> blockList;
    /// <summary>
    /// When set, Set skips the neighbour check, so SetOutline is not called for any block.
    /// </summary>
    [SerializeField]
    private bool forceOutline;
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public bool canPlace = true;

    /// <summary>
    /// Creates ten hidden blocks under this piece once; Set reuses them for each new shape instead
    /// of instantiating.
    /// </summary>
    public void Init()
    {
        blockList = new List<PuzzleBlock>();
        for (int i = 0; i < 10; i++)
        {
            PuzzleBlock _temp = Instantiate(blockPrefab, transform);
            _temp.gameObject.SetActive(false);
            blockList.Add(_temp);
        }
    }
    public void Set(ItemEnum.ItemPuzzleShape _puzzleShape, ItemEnum.ItemProps _itemElement)
    {
        // All ten blocks are cleared first so cells from a previous shape don't stay visible; each
        // filled cell then takes the next pooled block, so a shape may fill at most ten cells.
        for (int i = 0; i < 10; i++)
        {
            blockList[i].ResetBlock();
        }
        pieceData = PuzzlePieceDataManager.GET_PIECE_DATA(_puzzleShape);
        int _index = 0;
        // i is the column and j the row, so blocks are handed out column by column. Example with
        // BLOCK_SIZE 21: cell (2,1) is placed at local (42, -21), so rows grow downward.
        for (int i = 0; i < GRID_SIZE; i++)
        {
            for (int j = 0; j < GRID_SIZE; j++)
            {
                if (pieceData.GetValue(i, j))
                {
                    PuzzleBlock _temp = blockList[_index];
                    Vector3 _pos;
                    _pos = new Vector3();
                    _pos.x = i * BLOCK_SIZE;
                    _pos.y = j * -BLOCK_SIZE;
                    _pos.z = 0;
                    _temp.gameObject.SetActive(true);
                    _temp.transform.localPosition = _pos;
                    _temp.Set(i, j, _itemElement);
                    _temp.col = i;
                    _temp.row = j;
                    _temp.isActive = true;
                    _temp.shadow = true;
                    if(!forceOutline)
                    {
                        CheckNeighboneighborhood(_temp, i, j);
                    }
                    _index++;
                }
            }
        }
        puzzleElement = _itemElement;
        isActive = true;
        Show();
    }
    public void ReadyToCraft()
    {
        // Only blocks used by the current shape are marked complete; idle pool entries are left
        // unchanged.
        foreach(PuzzleBlock _temp in blockList)
        {
            if (_temp.isActive)
            {
                _temp.complete = true;
            }
        }
    }
    public void CancelCraft()
    {
        foreach (PuzzleBlock _temp in blockList)
        {
            if (_temp.isActive)
            {
                _temp.complete = false;
            }
        }
    }
    public void PieceOutlineHandler()
    {
        // Unlike the craft methods, this reaches every pooled block, whether active or not.
        for (int i = 0; i<blockList.Count; i++)
        {
            blockList[i].OutlineReadyState(canPlace);
        }
    }
    /// <summary>
    /// Builds four flags in the order left, right, up, down. A 1 marks a side with no filled
    /// neighbour, and a 0 marks a side that joins another cell of the same shape; positions off the
    /// grid count as empty. Example: at (0,2) with only (1,2) filled beside it, the flags are
    /// 1,0,1,1.
    /// </summary>
    private void CheckNeighboneighborhood(PuzzleBlock _temp, int _x, int _y)
    {
        List<int> _neighborhood = new List<int>();
        int _neighborIndexLeft;
        int _neighborIndexRight;
        int _neighborIndexUp;
        int temp = 0;

        for (int i = 0; i < 4; i++)
        {
            _neighborhood.Add(1);
        }
        _neighborIndexLeft = _x - 1;
        if ((_neighborIndexLeft > -1) && pieceData.GetValue(_neighborIndexLeft, _y))
        {
            _neighborhood[0] = 0;
        }
        _neighborIndexRight = _x + 1;
        if ((_neighborIndexRight < GRID_SIZE) && pieceData.GetValue(_neighborIndexRight, _y))
        {
            _neighborhood[1] = 0;
        }
        _neighborIndexUp = _y - 1;
        if ((_neighborIndexUp > -1) && pieceData.GetValue(_x, _neighborIndexUp))
        {
            _neighborhood[2] = 0;
        }
        temp = _y + 1;
        if ((temp < GRID_SIZE) && pieceData.GetValue(_x, temp))
        {
            _neighborhood[3] = 0;
        }

        _temp.SetOutline(_neighborhood);
    }

    /// <summary>
    /// Only stores the grid origin; the transform is not moved.
    /// </summary>
    public void PiecePlaced(int _x, int _y)
    {
        posX = _x;
        posY = _y;
    }
    /// <summary>
    /// Resets every pooled block, parks the piece at the off-screen position and clears isActive.
    /// </summary>
    public void PieceRemove()
    {
        for (int i = 0; i < blockList.Count; i++)
        {
            blockList[i].ResetBlock();
        }
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        isActive = false;
    }
    /// <summary>
    /// Returns true when grid cell (_x,_y) equals posX plus col and posY plus row of some pattern
    /// entry, stopping at the first match. Example: with origin (3,4) and an entry at col 1, row 0,
    /// cell (4,4) is selected.
    /// </summary>
    public bool PieceSelected(int _x, int _y)
    {
        bool _selected = false;
        int _selectedY = 0;

        for (int i = 0; i < pieceGridPattern.Count; i++)
        {
            int _selectedX = posX + pieceGridPattern[i].col;
            _selectedY = posY + pieceGridPattern[i].row;
            if (_selectedX == _x && _selectedY == _y)
            {
                _selected = true;
                break;
            }
        }
        return _selected;
    }

    /// <summary>
    /// Largest column index that holds a filled cell. It is zero-based, so a piece spanning columns
    /// 0 to 2 returns 2.
    /// </summary>
    public int PuzzleWidth
    {
        get
        {
            int _x = 0;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && i > _x)
                    {
                        _x = i;
                    }
                }
            }
            return _x;
        }
    }
    /// <summary>
    /// Largest filled row index, zero-based in the same way as PuzzleWidth.
    /// </summary>
    public int PuzzleHeight //ดึงความสูง
    {
        get
        {
            int _y = 0;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && j > _y)
                    {
                        _y = j;
                    }
                }
            }
            return _y;
        }
    }
    /// <summary>
    /// Smallest absolute column covered, found as each filled cell's column plus posX and tracked
    /// down from 100; a shape with no filled cells returns 100.
    /// </summary>
    public int RightCol //ดึงคอลัมเบอร์ชิ้นขวาสุด
    {
        get
        {
            int _x = 100;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && ((i + posX) < _x))
                    {
                        _x = i + posX;
                    }
                }
            }
            return _x;
        }
    }
    /// <summary>
    /// Integer average of RightCol and LeftCol, truncated: columns 3 and 6 give 4.
    /// </summary>
    public int MiddleCol
    {
        get
        {
            return (RightCol + LeftCol) / 2;
        }
    }
    /// <summary>
    /// Largest absolute column covered, found as column plus posX and starting from 0.
    /// </summary>
    public int LeftCol //ดึงคอลัมเบอร์ชิ้นซ้ายสุด
    {
        get
        {
            int _x = 0;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && ((i + posX) > _x))
                    {
                        _x = i + posX;
                    }
                }
            }
            return _x;
        }
    }
    /// <summary>
    /// Smallest absolute row covered, found as row plus posY and starting from 100.
    /// </summary>
    public int TopRow //ดึงแถวชิ้นบนสุด
    {
        get
        {
            int _y = 100;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && ((j + posY) < _y))
                    {
                        _y = j + posY;
                    }
                }
            }
            return _y;
        }
    }
    /// <summary>
    /// Truncated average of TopRow and BotRow.
    /// </summary>
    public int MiddleRow
    {
        get
        {
            return (TopRow + BotRow) / 2;
        }
    }
    /// <summary>
    /// Largest absolute row covered, found as row plus posY and starting from 0.
    /// </summary>
    public int BotRow //ดึงแถวชิ้นล่างสุด
    {
        get
        {
            int _y = 0;
            for (int j = 0; j < GRID_SIZE; j++)
            {
                for (int i = 0; i < GRID_SIZE; i++)
                {
                    if (pieceData.GetValue(i, j) && ((j + posY) > _y))
                    {
                        _y = j + posY;
                    }
                }
            }
            return _y;
        }
    }
    public int PuzzlePosX //ตำแหน่งแกน X ชิ้นส่วน
    {
        get
        {
            return posX;
        }
    }
    public int PuzzlePosY //ตำแหน่งแกน Y ชิ้นส่วน
    {
        get
        {
            return posY;
        }
    }
    /// <summary>
    /// Adds one to the zero-based extents to get cell counts. Example: columns 0 to 2 and rows 0 to
    /// 1 with BLOCK_SIZE 21 give 63 by 42.
    /// </summary>
    public Vector3 PuzzlePieceSize //ขนาดของชิ้นส่วน
    {
        get
        {
            Vector3 _size = StaticParameter.VECTOR_ZERO;
            _size.x = (PuzzleWidth + 1) * BLOCK_SIZE;
            _size.y = (PuzzleHeight + 1) * BLOCK_SIZE;
            return _size;
        }
    }
    public ItemEnum.ItemProps GetPuzzleElement //ธาตุของชิ้นส่วน
    {
        get
        {
            return puzzleElement;
        }
    }
    /// <summary>
    /// Returns the pool list itself, inactive blocks included, so any change a caller makes to the
    /// list affects this piece.
    /// </summary>
    public List<PuzzleBlock> GetPuzzleBlockList //รายชื่อตัวชิ้นส่วน
    {
        get
        {
            return blockList;
        }
    }
    public List<PotionCraftPuzzlePattern> GetPuzzlePiecePattern //รายชื่อแพทเทิรร์น
    {
        get
        {
            return pieceGridPattern;
        }
    }
}
