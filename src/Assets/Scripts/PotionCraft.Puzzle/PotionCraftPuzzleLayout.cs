/*
 * Runs the potion crafting puzzle: the player drops material pieces onto a grid, and once every
 * cell is filled the pieces turn into bubbles and the cauldron brews the potion.
 * InitChemistCustomLayout must run first, because it builds three pools of ten objects (pieces,
 * bubbles and effect animators) and wires each grid button to PlacePiece. SetPuzzleBoard or
 * SetOnRecipeUse loads a potion. SetMaterialPiece puts a piece on the cursor, and
 * GetButtonOnNavigate moves it while CheckPiecePlacePos marks overlaps. puzzleState records the
 * stage: puzzle mode, crafting confirmation, cauldron active or crafting complete. GetPotion gives
 * the potion to the player and resets the board.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using Cynobex.SpritedowAnimator;

public class PotionCraftPuzzleLayout : ChemistGridUILayout
{
    /// <summary>
    /// Local position that SetPuzzleCompleteState moves the dimming overlay to; at other times the
    /// overlay is parked at StaticParameter.VECTOR_OUT_FROM_SCREEN.
    /// </summary>
    readonly Vector3 BLACKSCREEN_DEFAULT_POS = new Vector3(-120f, 0f, -25f);
    const string FX_WATER_SPLASH = "FX_CAULDRON_WATER_SPLASH";
    const string FX_EARTH = "FX_CAULDRON_PUZZLE_EARTH";
    const string FX_FIRE = "FX_CAULDRON_PUZZLE_FIRE";
    const string FX_WATER = "FX_CAULDRON_PUZZLE_WATER";
    const string FX_WIND = "FX_CAULDRON_PUZZLE_WIND";
    /// <summary>
    /// Current stage of the crafting flow, which callers read through GetPuzzleState.
    /// </summary>
    PotionCraftEnum.PotionPuzzleState puzzleState;

    /// <summary>
    /// Size of each pool, so at most ten pieces, bubbles and effect animators exist at once.
    /// </summary>
    const int MATERIAL_MAX_QTY = 10;
    /// <summary>
    /// Capacity at cauldron level 1; RefreshCauldron adds one slot for each level above that.
    /// </summary>
    const int CAULDRON_DEFAULT_CPTY = 5;

    [SerializeField] PotionCraftPuzzlePiece puzzlePiecePrefab = null;
    [SerializeField] PuzzlePieceCursor puzzlePieceCursor = null;
    [SerializeField] Transform puzzlePieceContainer = null;
    [SerializeField] MaterialBubble materialBubblePrefab = null;
    [SerializeField] SpriteAnimator puzzleFXPrefab = null;
    [SerializeField] tk2dBaseSprite blackscreen = null;
    [SerializeField] GameObject craftButtonHint = null;
    [SerializeField] PotionCraftCompleteInfo potionCraftCompleteInfo = null;
    [SerializeField] public PotionCraftCauldron cauldronObject = null;
    /// <summary>
    /// Taken from the cauldron in InitChemistCustomLayout, and updated with the material count
    /// through UpdateLimiter.
    /// </summary>
    PotionCraftCauldronLimiter cauldronLimiter;
    [SerializeField] PuzzleElementHint puzzleElementHint = null;
    [SerializeField] GameObject potionNameContainer = null;
    [SerializeField] TextMeshProUGUI potionNameTxt = null;

    /// <summary>
    /// Maximum number of materials, set by RefreshCauldron; it stays 0 until RefreshCauldron runs,
    /// so isCauldronFull reads true before then.
    /// </summary>
    int cauldronCpty;
    /// <summary>
    /// Material IDs in the order they were added. Entry i belongs to pool slot i of
    /// craftPuzzlePieceList, because pieces are taken from the lowest free slot and IDs are
    /// appended.
    /// </summary>
    List<ItemEnum.ItemID> itemIDList = null;
    List<PotionCraftPuzzlePiece> craftPuzzlePieceList = null;
    List<MaterialBubble> materialBubbleList = null;
    List<SpriteAnimator> puzzleFXList = null;
    PotionSO potionData;
    PotionEnum.PotionID potionID;
    /// <summary>
    /// Piece that follows the cursor, or null when no piece is being placed; navigation and
    /// PlacePiece act on it.
    /// </summary>
    PotionCraftPuzzlePiece selectedPiece = null;
    /// <summary>
    /// Quantity that GetPotion gives: 1 after SetPuzzleBoard, or the recipe amount from
    /// CraftPotionWithRecipe.
    /// </summary>
    int potionCraftCnt;

    /// <summary>
    /// These handlers are invoked with no null check, so any one the class raises must have a
    /// subscriber first, or the call throws a NullReferenceException.
    /// </summary>
    public EventHandler OnPiecePlaceComplete;
    public EventHandler OnPieceRemoveComplete;
    public EventHandler OnCraftComplete;
    public EventHandler OnPotionReceive;
    /// <summary>
    /// True when the potion comes from a recipe rather than the puzzle; in that case GetPotion does
    /// not reload the board.
    /// </summary>
    bool useRecipe = false;

    [SerializeField] AudioEnum.SFXID errorSFX;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        // Setup listener
        for (int colIndex = 0; colIndex < col; colIndex++)
        {
            for (int rowIndex = 0; rowIndex < row; rowIndex++)
            {
                // Pressing any grid cell tries to drop the held piece at the cursor cell.
                chemistButtonAr[colIndex, rowIndex].OnButtonExecuted = PlacePiece;
            }
        }

        itemIDList = new List<ItemEnum.ItemID>();
        craftPuzzlePieceList = new List<PotionCraftPuzzlePiece>();
        materialBubbleList = new List<MaterialBubble>();
        puzzleFXList = new List<SpriteAnimator>();

        for (int qtyindex = 0; qtyindex < MATERIAL_MAX_QTY; qtyindex++)
        {
            // Pools are filled only here; later code reuses slots by toggling isActive and does
            // not instantiate new objects.
            PotionCraftPuzzlePiece cacheCraftMatObj = Instantiate(puzzlePiecePrefab, puzzlePieceContainer);
            cacheCraftMatObj.Init();
            craftPuzzlePieceList.Add(cacheCraftMatObj);

            MaterialBubble materialBubbleObj = Instantiate(materialBubblePrefab, puzzlePieceContainer);
            materialBubbleObj.Init();
            materialBubbleList.Add(materialBubbleObj);

            SpriteAnimator puzzleFX = Instantiate(puzzleFXPrefab, puzzlePieceContainer);
            puzzleFXList.Add(puzzleFX);
        }

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;

        // Park the overlay off screen until a full board dims it.
        blackscreen.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        cauldronObject.Init();
        // Cauldron callbacks drive the later stages: the end of brewing leads to
        // PotionCraftComplete, and the lid closing leads to CauldronLidClosed.
        cauldronObject.OnPotionCraftComplete = PotionCraftComplete;
        cauldronObject.OnLidCloseComplete = CauldronLidClosed;
        cauldronLimiter = cauldronObject.GetCauldronLimiter;
    }

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();
        // Per-frame tick, passed on to the cursor, the cauldron and all ten bubbles, whether
        // active or not.
        puzzlePieceCursor.ChemistButtonCursorUpdate();
        cauldronObject.CauldronUpdate();

        for (int qtyindex = 0; qtyindex < MATERIAL_MAX_QTY; qtyindex++)
        {
            materialBubbleList[qtyindex].MaterialBubbleUpdate();
        }
    }

    public override ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        // A step past a grid edge returns the last hovered button, so neither the cursor nor the
        // piece moves.
        ChemistCustomButton cacheChemistGridButton = lastHoveredButton; // Default

        // Check for collide with button
        if (GetCurrentColumn == 0 && _x == -1 || GetCurrentColumn == col - 1 && _x == 1) return cacheChemistGridButton;
        if (GetCurrentRow == 0 && _y == -1 || GetCurrentRow == row - 1 && _y == 1) return cacheChemistGridButton;

        // Deploy next button
        if (_x != 0 || _y != 0)
        {
            // Trims the step so the piece stays inside the grid and marks which of its blocks
            // overlap filled cells; selectedPiece must be non-null here.
            CheckPiecePlacePos(ref _x, ref _y);

            cacheChemistGridButton = base.GetButtonOnNavigate(_x, _y);

            // Enter pos with offset
            Vector3 selectedPiecePos = cacheChemistGridButton.transform.localPosition;
            // Offset the piece 5 up and 10 along negative z from the cell it hovers.
            selectedPiecePos += new Vector3(0, 5f, -10f);
            selectedPiece.transform.localPosition = selectedPiecePos;
        }

        return cacheChemistGridButton;
    }

    public void SetPuzzleBoard(PotionEnum.PotionID _potionID)
    {
        potionID = _potionID;
        // Resets the board for a fresh puzzle of this potion and returns to puzzle mode.
        potionData = PotionDataManager.GET_POTION_DATA(potionID);

        for (int colIndex = 0; colIndex < col; colIndex++)
        {
            for (int rowIndex = 0; rowIndex < row; rowIndex++)
            {
                PotionPuzzleGrid chemistPuzzleButton = (PotionPuzzleGrid)GetButtonByPosition(colIndex, rowIndex);
                chemistPuzzleButton.Show();
                // Cells start faint with no water effect; SetPuzzleWaterFX below restarts the
                // water on the empty cells.
                chemistPuzzleButton.SetGridOpacity(0.15f);
                chemistPuzzleButton.StopWater();

                // A cell is open only where the potion pattern's GetValue is true; every other
                // cell is marked blocked.
                chemistPuzzleButton.blocked = true;
                if (potionData.GetValue(colIndex, rowIndex))
                {
                    chemistPuzzleButton.blocked = false;
                }
            }
        }

        SetPotionInfo(potionData);

        cauldronObject.HidePotion();

        // Reset to 1 first
        potionCraftCnt = 1;

        useRecipe = false;

        SetPuzzleWaterFX();

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;
    }

    public void ClearPuzzleBoard()
    {
        for (int qtyindex = 0; qtyindex < MATERIAL_MAX_QTY; qtyindex++)
        {
            craftPuzzlePieceList[qtyindex].PieceRemove();
        }

        for (int colIndex = 0; colIndex < col; colIndex++)
        {
            for (int rowIndex = 0; rowIndex < row; rowIndex++)
            {
                PotionPuzzleGrid chemistPuzzleGridButton = (PotionPuzzleGrid)GetButtonByPosition(colIndex, rowIndex);
                chemistPuzzleGridButton.isActive = false;
            }
        }

        itemIDList.Clear();
    }

    public void SetPuzzleWaterFX()
    {
        List<bool> activeList = new List<bool>();
        // Neighbour offsets as column and row deltas, in the order row-1, column-1, column+1,
        // row+1; activeList uses the same index order.
        int[] colPosArr = new int[] { 0, -1, 1, 0 };
        int[] rowPosArr = new int[] { -1, 0, 0, 1 };

        for (int index = 0; index < 4; index++)
        {
            activeList.Add(false);
        }

        PotionPuzzleGrid targetGridButton;
        PotionPuzzleGrid nextGridButton;
        int colPos, rowPos;
        for (int colIndex = 0; colIndex < col; colIndex++)
        {
            // Clear first
            for (int index = 0; index < 4; index++)
            {
                activeList[index] = false;
            }

            for (int rowIndex = 0; rowIndex < row; rowIndex++)
            {
                targetGridButton = (PotionPuzzleGrid)GetButtonByPosition(colIndex, rowIndex);
                // Only empty cells get water, and each one receives the filled state of its four
                // neighbours so StartWater knows which neighbours are filled.
                if (!targetGridButton.isActive)
                {
                    for (int index = 0; index < 4; index++)
                    {
                        colPos = colIndex + colPosArr[index];
                        rowPos = rowIndex + rowPosArr[index];

                        // Neighbours outside columns and rows 0 to 6 are skipped, which leaves
                        // their flag at its previous value.
                        if (colPos > -1 && colPos < 7 && rowPos > -1 && rowPos < 7)
                        {
                            nextGridButton = (PotionPuzzleGrid)GetButtonByPosition(colPos, rowPos);
                            activeList[index] = nextGridButton.isActive;
                        }
                    }

                    targetGridButton.StartWater(activeList);
                }
            }
        }
    }

    public void SetOnRecipeUse(PotionEnum.PotionID _potionID)
    {
        // Recipe mode hides the grid and shows the potion at once; CraftPotionWithRecipe then uses
        // this potionData.
        potionData = PotionDataManager.GET_POTION_DATA(_potionID);
        for (int colIndex = 0; colIndex < col; colIndex++)
        {
            for (int rowIndex = 0; rowIndex < row; rowIndex++)
            {
                PotionPuzzleGrid cacheChemistGridButton = (PotionPuzzleGrid)GetButtonByPosition(colIndex, rowIndex);
                cacheChemistGridButton.Hide();
            }
        }
        SetPotionInfo(potionData);

        cauldronObject.ShowPotion();

        useRecipe = true;
    }

    public void SetMaterialPiece(ItemEnum.ItemID _itemID)
    {
        // Claims the lowest free piece slot, which the getter marks active, or gets null when all
        // ten slots are in use.
        PotionCraftPuzzlePiece targetMatObj = GetInactivePuzzlePiece;
        ItemDataSO itemData = ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID);
        ItemEnum.ItemPuzzleShape puzzleShape = itemData.itemPuzzleShape;
        ItemEnum.ItemProps elementProp = itemData.itemElement;

        // The ID is recorded even when no slot is free; RemovePieceOnHand undoes this by dropping
        // the last ID.
        itemIDList.Add(_itemID);

        if (targetMatObj != null)
        {
            targetMatObj.Set(puzzleShape, elementProp);

            selectedPiece = targetMatObj;

            // Enter pos with offset
            Vector3 posWithOffset = GetButtonByPosition(0, 0).transform.localPosition;

            // The held piece always starts at cell (0,0).
            currentCol = 0;
            currentRow = 0;

            // Enter pos
            selectedPiece.transform.localPosition = posWithOffset;

            puzzlePieceCursor.SetCursorTarget(selectedPiece);

            int x = 0;
            int y = 0;
            // A zero step moves nothing, but it checks whether the piece can be dropped at (0,0)
            // and refreshes its outline.
            CheckPiecePlacePos(ref x, ref y);

            return;
        }

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;
    }

    void CheckPiecePlacePos(ref int _x, ref int _y)
    {
        // A step that would leave the grid through an edge is cancelled.
        if (GetCurrentColumn == 0 && _x == -1 || GetCurrentColumn == col - 1 && _x == 1) _x = 0;
        if (GetCurrentRow == 0 && _y == -1 || GetCurrentRow == row - 1 && _y == 1) _y = 0;

        // Cancel the step if the piece would reach past the last cell. For example, with col 7,
        // PuzzleWidth 2, current column 4 and x of 1, the sum 2+4+1 = 7 is not below 7, so x
        // becomes 0.
        int currentPuzzleCol = selectedPiece.PuzzleWidth + GetCurrentColumn + _x;
        int currentPuzzleRow = selectedPiece.PuzzleHeight + GetCurrentRow + _y;

        if (currentPuzzleCol >= col) _x = 0;
        if (currentPuzzleRow >= row) _y = 0;

        // Assume the piece can be placed, then clear that flag if any active block overlaps a
        // filled cell; PieceOutlineHandler redraws each block's blocked flag.
        selectedPiece.canPlace = true;
        PuzzleBlock puzzleBlock;

        List<PuzzleBlock> puzzleBlockList = selectedPiece.GetPuzzleBlockList;

        for (int blockIndex = 0; blockIndex < puzzleBlockList.Count; blockIndex++)
        {
            puzzleBlock = puzzleBlockList[blockIndex];

            if (puzzleBlock.isActive)
            {
                puzzleBlock.blocked = false;
                currentPuzzleCol = GetCurrentColumn + _x + puzzleBlock.col;
                currentPuzzleRow = GetCurrentRow + _y + puzzleBlock.row;

                // A block at a negative column or row stops the check, and the blocks after it are
                // left unevaluated.
                if (currentPuzzleCol < 0 || currentPuzzleRow < 0) break;

                if (((PotionPuzzleGrid)GetButtonByPosition(currentPuzzleCol, currentPuzzleRow)).isActive)
                {
                    puzzleBlock.blocked = true;
                    selectedPiece.canPlace = false;
                }
            }
        }

        selectedPiece.PieceOutlineHandler();
    }

    void PlacePiece(object s, EventArgs e)
    {
        // A button press with no piece in hand does nothing.
        if (selectedPiece == null) return;

        // An overlapping piece is refused with the error sound and stays in hand.
        if (!selectedPiece.canPlace)
        {
            Chemist_SFX.PLAY_SFX_UI(errorSFX);
            return;
        }

        int x = GetCurrentColumn;
        int y = GetCurrentRow;
        Vector3 posWithOffset = GetButtonByPosition(x, y).transform.localPosition;
        Vector3 posPuzzleFX = posWithOffset;

        ItemEnum.ItemProps elementProp = selectedPiece.GetPuzzleElement;

        // The effect goes to the piece's centre: half its width to the right and half its height
        // down from the anchor cell.
        posPuzzleFX.x += selectedPiece.PuzzlePieceSize.x / 2;
        posPuzzleFX.y -= selectedPiece.PuzzlePieceSize.y / 2;
        posPuzzleFX.z = -20;
        selectedPiece.transform.localPosition = posWithOffset;

        // Records the anchor cell, which RemoveLastAddedPiece reads back as PuzzlePosX and
        // PuzzlePosY.
        selectedPiece.PiecePlaced(x, y);

        List<PuzzleBlock> puzzleBlockList = selectedPiece.GetPuzzleBlockList;

        for (int blockIndex = 0; blockIndex < puzzleBlockList.Count; blockIndex++)
        {
            PuzzleBlock cachePuzzleBlock = puzzleBlockList[blockIndex];
            // Mark each covered cell as filled so later placements and the completion check see
            // it.
            if (cachePuzzleBlock.isActive)
            {
                ((PotionPuzzleGrid)GetButtonByPosition(x + cachePuzzleBlock.col, y + cachePuzzleBlock.row)).isActive = true;
                cachePuzzleBlock.shadow = false;
            }
        }

        // The piece is now part of the board; clearing the field makes further button presses do
        // nothing until a new piece is set.
        selectedPiece = null;

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;

        HideCursor();

        // Hide cursor
        puzzlePieceCursor.Hide();

        // The newest material's index picks the effect slot, so each placed piece gets its own
        // animator; elements other than the four listed play no effect.
        puzzleFXList[itemIDList.Count - 1].transform.localPosition = posPuzzleFX;

        switch (elementProp)
        {
            case ItemEnum.ItemProps.FIRE:
                puzzleFXList[itemIDList.Count - 1].PlayStartingAtFrame(FX_FIRE, 0, true, false);
                break;
            case ItemEnum.ItemProps.WATER:
                puzzleFXList[itemIDList.Count - 1].PlayStartingAtFrame(FX_WATER, 0, true, false);
                break;
            case ItemEnum.ItemProps.WIND:
                puzzleFXList[itemIDList.Count - 1].PlayStartingAtFrame(FX_WIND, 0, true, false);
                break;
            case ItemEnum.ItemProps.EARTH:
                puzzleFXList[itemIDList.Count - 1].PlayStartingAtFrame(FX_EARTH, 0, true, false);
                break;
        }

        // A fully covered board switches to craft confirmation instead of asking for the next
        // piece.
        if (!CheckPuzzleComplete)
        {
            OnPiecePlaceComplete(this, EventArgs.Empty);
        }
        else
        {
            SetPuzzleCompleteState();
        }

        // Set Isian tabung
        cauldronLimiter.UpdateLimiter(itemIDList.Count);
    }

    public void RemoveLastAddedPiece()
    {
        // Remove from list from last
        for (int matIndex = craftPuzzlePieceList.Count - 1; matIndex > -1; matIndex--)
        {
            // Slots are scanned from the top, so the highest active slot is the most recently
            // placed piece. This selectedPiece is a local variable; the check after the loop reads
            // the field.
            PotionCraftPuzzlePiece selectedPiece;
            PuzzleBlock puzzleBlock;
            List<PuzzleBlock> puzzleBlockList;

            int cachePosCol = 0;
            int cachePosRow = 0;
            if (craftPuzzlePieceList[matIndex].isActive)
            {
                selectedPiece = craftPuzzlePieceList[matIndex];
                puzzleBlockList = selectedPiece.GetPuzzleBlockList;

                for (int blockIndex = 0; blockIndex < puzzleBlockList.Count; blockIndex++)
                {
                    puzzleBlock = puzzleBlockList[blockIndex];

                    if (puzzleBlock.isActive)
                    {
                        // Frees each cell the piece covered, using the anchor stored by
                        // PiecePlaced.
                        cachePosCol = selectedPiece.PuzzlePosX + puzzleBlock.col;
                        cachePosRow = selectedPiece.PuzzlePosY + puzzleBlock.row;
                        ((PotionPuzzleGrid)GetButtonByPosition(cachePosCol, cachePosRow)).isActive = false;
                    }
                }
                // Drops the ID at the same slot index, which keeps itemIDList aligned with the
                // pool.
                itemIDList.RemoveAt(matIndex);
                selectedPiece.PieceRemove();
                break;
            }
        }

        // A piece still in hand, held in the field, is discarded too.
        if (selectedPiece != null)
        {
            selectedPiece.PieceRemove();
            selectedPiece = null;
        }

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;

        // Set Isian tabung
        cauldronLimiter.UpdateLimiter(itemIDList.Count);

        craftButtonHint.SetActive(false);

        // Raised even when nothing was removed, so listeners always refresh.
        OnPiecePlaceComplete(this, EventArgs.Empty);
    }

    public void RemovePieceOnHand()
    {
        if (selectedPiece != null)
        {
            selectedPiece.PieceRemove();
        }

        // Undoes the ID added by SetMaterialPiece; it throws if itemIDList is empty.
        itemIDList.RemoveAt(itemIDList.Count - 1);
    }

    // cauldron pot
    public void RefreshCauldron()
    {
        int cauldronLevel = ChemistUpgradeManager.GET_CAULDRON_LEVEL;

        cauldronObject.SetCauldron(cauldronLevel);

        // Level 1 gives 5 slots; level 3 gives 5 + 3 - 1 = 7.
        cauldronCpty = CAULDRON_DEFAULT_CPTY + ChemistUpgradeManager.GET_CAULDRON_LEVEL - 1;

        cauldronLimiter.SetLimiter(cauldronCpty);

        craftButtonHint.SetActive(false);

        potionCraftCompleteInfo.active = false;
    }

    /// <summary>
    /// Called by the cauldron when its lid closes; it hides the board and the list and hands
    /// control back for the brewing stage.
    /// </summary>
    public void CauldronLidClosed(object s, EventArgs e)
    {
        // Hide puzzle board
        puzzlePieceContainer.gameObject.SetActive(false);
        listContainer.gameObject.SetActive(false);

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_CAULDRON_ACTIVE;

        EnableControl(this, EventArgs.Empty);
    }

    void SetPotionInfo(PotionSO _potion)
    {
        // Shared by the puzzle and recipe flows: passes the potion to the cauldron, shows its name
        // and sets the forbidden element hints.
        cauldronObject.SetPotion(_potion);

        // Set name
        potionNameTxt.text = _potion.GetPotionName;

        // Set Hint
        puzzleElementHint.Set(_potion.forbidPropsList);
    }

    public void CraftPotion()
    {
        // Counts this craft in the potion's record; PotionCraftComplete later shows the count.
        PotionDataManager.GET_POTION_DATA_2(potionID).craftCount++;

        // Hide list
        listContainer.gameObject.SetActive(false);

        // Remove all cauldron pieces with bubbles
        for (int itemIndex = 0; itemIndex < MATERIAL_MAX_QTY; itemIndex++)
        {
            craftPuzzlePieceList[itemIndex].PieceRemove();
        }

        craftButtonHint.SetActive(false);

        // Hide potion info
        puzzleElementHint.gameObject.SetActive(false);
        potionNameContainer.SetActive(false);

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_CAULDRON_ACTIVE;

        DisableControl(this, EventArgs.Empty);

        // The cauldron starts after a delay that scales with material count: 5 materials give 0.05
        // * 5 + 1 = 1.25 s.
        float potionCrafteDelay = 0.05f * itemIDList.Count;
        for (int itemIndex = 0; itemIndex < itemIDList.Count; itemIndex++)
        {
            // These locals are declared inside the loop, so each delayed callback captures its own
            // effect and bubble.
            SpriteAnimator _puzzleFX = puzzleFXList[itemIndex];
            MaterialBubble _materialBubble = materialBubbleList[itemIndex];

            Vector2 currentBubblePos = _materialBubble.transform.localPosition;
            _puzzleFX.transform.localPosition = currentBubblePos;

            // After 0.1 s each bubble splashes and is removed; every bubble uses the same delay.
            LeanTween.value(0f, 1f, 0.1f).setOnComplete(() =>
            {
                _puzzleFX.PlayStartingAtFrame(FX_WATER_SPLASH, 0, true, false);
                _materialBubble.Remove();
            });
        }

        Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_Object_Cauldron_Water_Drop);

        // Bubbling Cauldron
        LeanTween.value(0f, 1f, potionCrafteDelay + 1f).setOnComplete(() =>
        {
            cauldronObject.StartCauldron();
        });
    }

    public void CraftPotionWithRecipe(int _value)
    {
        // Relies on the potionData set earlier by SetOnRecipeUse.
        cauldronObject.SetPotion(potionData);

        useRecipe = true;

        // Number of potions that GetPotion will give.
        potionCraftCnt = _value;

        // Hide list
        listContainer.gameObject.SetActive(false);

        craftButtonHint.SetActive(false);

        // Hide potion info
        puzzleElementHint.gameObject.SetActive(false);
        potionNameContainer.SetActive(false);

        // Limiter is full
        cauldronLimiter.UpdateLimiter(0);

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_CAULDRON_ACTIVE;

        DisableControl(this, EventArgs.Empty);
        // Brewing starts after a fixed 1 s, because there are no bubbles to clear.
        LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
        {
            cauldronObject.StartCauldron();
        });
    }

    /// <summary>
    /// Leaves the craft confirmation and returns to the puzzle. Grid cells keep their filled state,
    /// bubbles are removed and the overlay fades out before control returns.
    /// </summary>
    public void CancelCraft()
    {
        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_PUZZLE_MODE;

        DisableControl(this, EventArgs.Empty);

        PotionCraftPuzzlePiece cachePiece;
        MaterialBubble cacheBubble;
        for (int pieceIndex = 0; pieceIndex < MATERIAL_MAX_QTY; pieceIndex++)
        {
            cachePiece = craftPuzzlePieceList[pieceIndex];
            cacheBubble = materialBubbleList[pieceIndex];

            // Cancel camera
            if (craftPuzzlePieceList[pieceIndex].isActive)
            {
                cachePiece.CancelCraft();
            }

            cacheBubble.Remove();
        }

        // Fade from 0.5 back to 0 over 0.2 s, the reverse of the fade in SetPuzzleCompleteState.
        LeanTween.value(blackscreen.gameObject, 0.5f, 0f, 0.2f).setOnUpdate((_value) =>
        {
            Color bColor = blackscreen.color;
            bColor.a = _value;
            blackscreen.color = bColor;
        }).setOnComplete(() =>
        {
            blackscreen.transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
            EnableControl(this, EventArgs.Empty);
            // Listeners get the same signal they get after an ordinary placement.
            OnPiecePlaceComplete(this, EventArgs.Empty);
        });
    }

    void SetPuzzleCompleteState()
    {
        // The overlay is made transparent before it moves into view, so it fades in rather than
        // appearing at once.
        Color bColor = blackscreen.color;
        bColor.a = 0;
        blackscreen.color = bColor;
        blackscreen.transform.localPosition = BLACKSCREEN_DEFAULT_POS;

        // Input stays off during the fade and comes back 0.1 s after the bubbles appear.
        DisableControl(true, EventArgs.Empty);

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_CONFIRMATION;

        craftButtonHint.SetActive(true);

        LeanTween.value(blackscreen.gameObject, 0f, 0.5f, 0.2f).setOnUpdate((_value) =>
        {
            Color bColor = blackscreen.color;
            bColor.a = _value;
            blackscreen.color = bColor;
        }).setOnComplete(() =>
        {
            for (int pieceIndex = 0; pieceIndex < MATERIAL_MAX_QTY; pieceIndex++)
            {
                PotionCraftPuzzlePiece cachePiece = craftPuzzlePieceList[pieceIndex];

                // Cancel camera
                if (craftPuzzlePieceList[pieceIndex].isActive)
                {
                    cachePiece.ReadyToCraft();

                    // Bubbles are paired with pieces by slot index, so itemIDList[pieceIndex] is
                    // this piece's material.
                    MaterialBubble materialBubble = GetInactiveMaterialBubble;

                    Vector3 posWithOffset = cachePiece.transform.localPosition;
                    posWithOffset.x += cachePiece.PuzzlePieceSize.x / 2;
                    posWithOffset.y -= cachePiece.PuzzlePieceSize.y / 2;

                    // Each bubble gets its own depth, for example slot 0 at z -12 and slot 3 at
                    // -15, so no two bubbles share a z value.
                    posWithOffset.z = -12 - pieceIndex;
                    materialBubble.transform.localPosition = posWithOffset;

                    ItemEnum.ItemID itemID = itemIDList[pieceIndex];
                    materialBubble.Set(itemID, pieceIndex);
                }
            }

            LeanTween.delayedCall(0.1f, () =>
            {
                EnableControl(true, EventArgs.Empty);
            });
        });
    }

    /// <summary>
    /// Skips the brewing animation; controls stay off until another step turns them back on.
    /// </summary>
    public void SkipCauldronAnim()
    {
        cauldronObject.SkipCauldron();

        DisableControl(this, EventArgs.Empty);
    }

    public void GetPotion()
    {
        DisableControl(this, EventArgs.Empty);

        cauldronObject.ResetCauldron();

        // Copies the potion's item data and sets its quantity to potionCraftCnt before adding it
        // to the player.
        ItemData potionItem = new ItemData();
        potionItem.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(potionData.GetItemID));
        potionItem.itemQty = potionCraftCnt;

        PlayerData.AddItem(potionItem, true);

        // Back to puzzle board
        potionNameContainer.SetActive(true);
        puzzleElementHint.gameObject.SetActive(true);
        potionCraftCompleteInfo.active = false;

        // After the fade, the pools, the cauldron and the material list are reset for the next
        // round.
        LeanTween.value(blackscreen.gameObject, 0.5f, 0f, 0.2f).setOnUpdate((_value) =>
        {
            Color bColor = blackscreen.color;
            bColor.a = _value;
            blackscreen.color = bColor;
        }).setOnComplete(() =>
        {
            EnableControl(this, EventArgs.Empty);
            listContainer.SetActive(true);
            puzzlePieceContainer.gameObject.SetActive(true);

            for (int matIndex = 0; matIndex < MATERIAL_MAX_QTY; matIndex++)
            {
                craftPuzzlePieceList[matIndex].PieceRemove();
                materialBubbleList[matIndex].Remove();
            }

            RefreshCauldron();

            itemIDList.Clear();

            // A puzzle potion that is not a key item reloads the same board; otherwise the else
            // branch calls REMOVE_ACTIVE_KEY_ITEM and raises OnPotionReceive.
            if (!PotionDataManager.IS_KEY_ITEM(potionData.GetPotionID) && !useRecipe)
            {
                SetPuzzleBoard(potionID);
                selectedPiece = null;
                OnPiecePlaceComplete(this, EventArgs.Empty);
            }
            else
            {
                PotionDataManager.REMOVE_ACTIVE_KEY_ITEM(potionData.GetPotionID);
                OnPotionReceive(this, EventArgs.Empty);
            }
        });
    }

    /// <summary>
    /// Cauldron callback after brewing: after 1.5 s it shows the completion info, and 1 s later it
    /// turns input back on.
    /// </summary>
    public void PotionCraftComplete(object s, EventArgs e)
    {
        DisableControl(this, EventArgs.Empty);

        // Set Potion Name
        potionNameContainer.SetActive(true);

        puzzleState = PotionCraftEnum.PotionPuzzleState.ON_CRAFTING_COMPLETE;
        LeanTween.value(0f, 1f, 1.5f).setOnComplete(() =>
        {
            PotionData activePotion = PotionDataManager.GET_POTION_DATA_2(potionID);

            // The second argument is true for key items or recipe crafts.
            potionCraftCompleteInfo.Set(activePotion.craftCount,
                                        PotionDataManager.IS_KEY_ITEM(potionID) || useRecipe);

            LeanTween.value(0f, 1f, 1f).setOnComplete(() =>
            {
                EnableControl(this, EventArgs.Empty);
            });
        });
    }

    PotionCraftPuzzlePiece GetInactivePuzzlePiece
    {
        get
        {
            // Linear scan for the lowest free slot. It marks that slot active before returning, so
            // repeated calls hand out different slots, and it returns null when all ten are
            // active.
            PotionCraftPuzzlePiece inactivePiece = null;
            for (int index = 0; index < MATERIAL_MAX_QTY; index++)
            {
                // Reuse inactive piece
                if (!craftPuzzlePieceList[index].isActive)
                {
                    inactivePiece = craftPuzzlePieceList[index];
                    inactivePiece.isActive = true;
                    break;
                }
            }

            return inactivePiece;
        }
    }

    MaterialBubble GetInactiveMaterialBubble
    {
        get
        {
            // Same lowest-free-slot search over the bubble pool; returns null when all ten bubbles
            // are active.
            MaterialBubble inactiveMaterialBubble = null;

            for (int index = 0; index < MATERIAL_MAX_QTY; index++)
            {
                // Reuse inactive piece
                if (!materialBubbleList[index].isActive)
                {
                    inactiveMaterialBubble = materialBubbleList[index];
                    inactiveMaterialBubble.isActive = true;
                    break;
                }
            }

            return inactiveMaterialBubble;
        }
    }

    bool CheckPuzzleComplete
    {
        get
        {
            PotionPuzzleGrid cacheChemistGridButton = null;
            // The puzzle is complete only if every cell is filled. The break leaves only the row
            // loop, but once the result is false it cannot turn true again.
            bool puzzleComplete = true;
            for (int colIndex = 0; colIndex < col; colIndex++)
            {
                for (int rowIndex = 0; rowIndex < row; rowIndex++)
                {
                    cacheChemistGridButton = (PotionPuzzleGrid)GetButtonByPosition(colIndex, rowIndex);

                    if (!cacheChemistGridButton.isActive)
                    {
                        puzzleComplete = false;
                        break;
                    }
                }
            }

            return puzzleComplete;
        }
    }

    public bool isCauldronEmpty
    {
        get
        {
            // True when no pooled piece is active.
            bool returnValue = true;

            for (int matIndex = 0; matIndex < MATERIAL_MAX_QTY; matIndex++)
            {
                if (craftPuzzlePieceList[matIndex].isActive)
                {
                    returnValue = false;
                    break;
                }
            }

            return returnValue;
        }
    }

    public bool isCauldronFull
    {
        get
        {
            // Full once the recorded materials reach the capacity set by RefreshCauldron; a piece
            // still in hand counts, because SetMaterialPiece records its ID first.
            return itemIDList.Count >= cauldronCpty;
        }
    }

    public PotionCraftEnum.PotionPuzzleState GetPuzzleState
    {
        get
        {
            return puzzleState;
        }
    }

    public bool usingRecipe
    {
        get
        {
            return useRecipe;
        }
    }
}
