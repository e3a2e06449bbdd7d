using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This class to make a grid ui layout
public class ChemistGridUILayout : ChemistButtonLayoutData
{
    //If createButtons false then use the default value, based on the data in Editor Inspector
    [SerializeField] protected bool createButtons = true;
    
    //The Grid Layout can be create base on vertical or not
    [SerializeField] private bool verticalList = true;
    
    [SerializeField] protected GameObject listContainer;//the container for all list of layout object (this container will move depend on size of layout)
    [SerializeField] protected ChemistCustomButton chemistListButtonPrefab;//prefab object to create a secondary layout(repetition layout), before Create() use chemistListButtonPrefab variable to initialize it
    
    [SerializeField] private int listContainerSize;//list size, this n with row or col make it grid size
    [SerializeField] protected float gap_between_slot;

    protected Vector3 listLayoutMovementVector = new Vector3();
    protected Vector3 pointerPosition = new Vector3();
    protected Vector3 pointerDefaultPosition = new Vector3();
    protected Vector3 pointerMaxPosition = new Vector3();
    
    protected Vector3 containerDefaultPosition = new Vector3();
    protected Vector3 containerMaxPosition = new Vector3();
    
    protected float maxContainerSize = 0f;
    protected float pointerPositionModify = 0f;
    
    //the position of current list which using button on the layout
    private int currentActiveListID = 0;
    private int lastActiveListID = 0;
    
    //only set how many components to show on the current layout, it's not the total components in the layout
    //example ouput : if totalList is 5 , the current active list is 1 and the listOffset is 3 then output position will be 0,1,2,3,4
    [SerializeField] private int listOffset;
    
    //define how far you can to move before next list is come
    //listOffset must greater than 0
    protected int minListOffset;
    protected int maxListOffset;
    
    //the total of list button object which would be create on runtime
    protected int totalList;
    
    //the component respond for showing inventory size, this is optional variable
    [SerializeField] protected tk2dSlicedSprite scrollBarBG;
    [SerializeField] protected tk2dSlicedSprite scrollBarPointer;
    
    [SerializeField] private ChemistArrowUI upArrow;
    [SerializeField] private ChemistArrowUI downArrow;

    private List<ChemistCustomButton> listUnusedButton;

    public override void InitChemistCustomLayout()
    {
        tk2dBaseSpriteList = new List<tk2dBaseSprite>();
        tk2dTextMeshList = new List<tk2dTextMesh>();
        textMeshProList = new List<TextMeshProUGUI>();
        imageList = new List<Image>();
        listUnusedButton = new List<ChemistCustomButton>();
            
        // Start positions are captured once at init, and ResetLayout returns to them.
        containerDefaultPosition = listContainer.transform.localPosition;
        containerMaxPosition = containerDefaultPosition;
        
        // scrollBarPointer is read without a null check here and in ArrangeButtons, so it must be
        // assigned.
        pointerDefaultPosition = scrollBarPointer.transform.localPosition;
        
        if(createButtons == true)
        {
            CreateButtons();
        }
        else
        {
            AssignButtonFromEditor();
        }
        
        // This runs after the buttons exist, whichever way they were created.
        RefreshComponentPool();

        ManageArrows();

        InitListButtonInfo();
    }

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();

        if (upArrow != null)
        {
            upArrow.ChemistArrowUpdate();
        }

        if (downArrow != null)
        {
            downArrow.ChemistArrowUpdate();
        }
    }

    public override ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        ChemistCustomButton currentButton = null;

        // The base call updates the current column and row first. MoveListCursor then reads them,
        // so this order must stay.
        base.GetButtonOnNavigate(_x, _y);
        
        //Don't turned it into if else in this function!!!  
        if(_x != 0 || _y != 0)
        {
            if (verticalList)
            {
                MoveListCursor(_y);
            }
            else
            {
                MoveListCursor(_x);
            }
        }

        // An empty grid yields no button.
        if(col > 0 && row > 0) 
        {
            currentButton = chemistButtonAr[GetCurrentColumn,GetCurrentRow];
        }

        if (maxListOffset < listOffset)
        {
            maxListOffset = listOffset;
        }
        minListOffset = maxListOffset - listOffset;
        if (minListOffset < 0)
        {
            minListOffset = 0;
        }

        return currentButton;
    }

    public override void SetLayoutColumnAndRow(int _col, int _row)
    {
        // _row is relative to the visible window. For example, minListOffset 4 and _row 1 select
        // absolute row 5.
        base.SetLayoutColumnAndRow(_col, minListOffset + _row);

        currentActiveListID = minListOffset + _row;
    }

    public override void ResetLayout()
    {
        currentActiveListID = 0;
        
        minListOffset = 0;
        maxListOffset = listOffset;
        
        listContainer.transform.localPosition = containerDefaultPosition;
        scrollBarPointer.transform.localPosition = pointerDefaultPosition;
        
        // The window has already been reset, so row 0 here is the absolute first row.
        SetLayoutColumnAndRow(0,0);
    }
    
    //Move list cursor
    protected virtual void MoveListCursor(int _moveAmount)
    {
        if (_moveAmount == 0) return;

        if (verticalList)
        {
            // The passed amount only gates the move. The real step is the change in the current
            // row; for example, row 3 to row 4 gives 1.
            _moveAmount = GetCurrentRow - currentActiveListID;
            currentActiveListID = GetCurrentRow;
            
            listLayoutMovementVector.y = gap_between_slot * _moveAmount;
            pointerPosition.y = _moveAmount * pointerPositionModify;
        }
        else
        {
            _moveAmount = GetCurrentColumn - currentActiveListID;
            currentActiveListID = GetCurrentColumn;
            
            // A horizontal grid moves the container but never the scroll pointer.
            listLayoutMovementVector.x = -gap_between_slot * _moveAmount;
        }

        //reset
        if (currentActiveListID == 0)//minimum
        {
            // The first row restores the start positions.
            minListOffset = 0;
            maxListOffset = listOffset;
            //back to top
            listContainer.transform.localPosition = containerDefaultPosition;
            scrollBarPointer.transform.localPosition = pointerDefaultPosition;
        }
        else if (currentActiveListID >= totalList - 1)
        {
            // At or past the last row, the container jumps to containerMaxPosition and the pointer
            // to its lowest position.
            maxListOffset = totalList - 1;
            minListOffset = maxListOffset - listOffset;
            //back to bot
            if (verticalList)
            {
                listLayoutMovementVector.y = maxContainerSize;
            }
            else
            {
                listLayoutMovementVector.x = maxContainerSize;
            }
            
            scrollBarPointer.transform.localPosition = pointerMaxPosition;
            listContainer.transform.localPosition = containerMaxPosition;
        }
        else if (currentActiveListID < minListOffset || currentActiveListID > maxListOffset)
        {
            // The window shifts by the real step only when the cursor leaves it.
            maxListOffset += _moveAmount;
            minListOffset = maxListOffset - listOffset;
            //move the layout 
            listContainer.transform.localPosition += listLayoutMovementVector;
            
            //move the pointer
            scrollBarPointer.transform.localPosition -= pointerPosition;
        }

        ManageArrows();
    }
    
    protected virtual void SetListDetailInfo(ChemistCustomButton _button)
    {
        
    }

    protected virtual void InitListButtonInfo()
    {
        
    }

    protected virtual void ManageArrows()
    {
        if (minListOffset <= 0)
        {
            if (upArrow != null) upArrow.Hide();
        }
        else
        {
            if (upArrow != null) upArrow.Show();
        }

        if (maxListOffset >= totalList - 1)
        {
            if (downArrow != null) downArrow.Hide();
        }
        else
        {
            if (downArrow != null) downArrow.Show();
        }
    }
    
    protected override void CreateButtons()
    {
        // Buttons form a grid with spacing gap_between_slot. For example, a gap of 60 puts [2,3]
        // at (120, -180).
        chemistButtonAr = new ChemistCustomButton[col,row];
            
        ChemistCustomButton tempButton = null;
        Vector3 tempVector = StaticParameter.VECTOR_ZERO;
            
        for(int i = 0; i < col; i++)
        {
            for(int j = 0; j < row; j++)
            {
                tempButton = Instantiate(chemistListButtonPrefab,listContainer.transform);

                tempVector.x = i * gap_between_slot;
                tempVector.y = j * -gap_between_slot;
                tempVector.z = -10f;
                tempButton.transform.localPosition = tempVector;
                
                chemistButtonAr[i,j] = tempButton;
            }
        }
        // ArrangeButtons needs the filled array and the final col and row.
        ArrangeButtons();

        buttonCursor.active = true;
    }

    protected override void ClearButtons()
    {
        if(buttonCursor != null)
        {
            buttonCursor.active = false;
        }
        
        // Buttons are collected first and destroyed afterwards, once the array slots are nulled.
        listUnusedButton.Clear();
        lastHoveredButton = null;
        
        for(int i = 0; i < col; i++)
        {
            for(int j = 0; j < row; j++)
            {
                ChemistCustomButton tempButton = GetButtonByPosition(i, j);
                chemistButtonAr[i,j] = null;

                if(tempButton != null)
                {
                    listUnusedButton.Add(tempButton);
                }
            }
        }
        
        for(int i = 0; i < listUnusedButton.Count; i++)
        {
            Destroy(listUnusedButton[i].gameObject);
        }

        chemistButtonAr = null;
    }

    protected override void ArrangeButtons()
    {
        // With no rows, the previous scroll values are kept.
        if (row <= 0) return;

        listLayoutMovementVector = StaticParameter.VECTOR_ZERO;
        
        //If verticalList true then total list will have 'row' amount else 'col' amount
        if (verticalList)
        {
            totalList = row;
        }
        else
        {
            totalList = col;
        }

        //reset min point and max point
        minListOffset = 0;
        
        // When the rows fit in the window, maxListOffset becomes totalList.
        if(totalList <= listOffset)
        {
            maxListOffset = totalList;
        }
        else
        {
            maxListOffset = listOffset;
        }

        //We can use listOffset (the amount visible list) to get the maxContainerSize,
        //but this a dummy solution to make sure the maxContainerSize right because sometimes if :
        //the total list less than listOffset then this code 'maxContainerSize = listOffset * listSpriteSize;'
        //would make weird behavior
        maxContainerSize = (totalList - 1) * gap_between_slot - (listOffset * gap_between_slot);
        
        pointerPosition = StaticParameter.VECTOR_ZERO;

        //Modifying pointer size based on total list row / column
        var scrollBarDimension = scrollBarPointer.dimensions;
        // This is integer division. For example, listContainerSize 300, totalList 10 and
        // listOffset 3 give 30 * 4 = 120.
        scrollBarDimension.y = (listContainerSize / totalList) * (listOffset + 1);
        if (scrollBarDimension.y > listContainerSize)
        {
            scrollBarDimension.y = listContainerSize;
        }
        scrollBarPointer.dimensions = scrollBarDimension;
        
        
        //pointer min position + pointer max position
        float tempPointerSize = listContainerSize - scrollBarDimension.y;
        // With the numbers above, the pointer step is (300 - 120) / (10 - 4) = 30 per entry.
        pointerPositionModify = tempPointerSize / (totalList - (listOffset + 1));
        
        pointerMaxPosition = pointerDefaultPosition;
        pointerMaxPosition.y -= tempPointerSize;

        containerMaxPosition = containerDefaultPosition;

        // The container end shifts only in y, and only when there are more rows than listOffset.
        if (row > listOffset)
        {
            containerMaxPosition.y += maxContainerSize;
        }

        // The scrollbar is hidden when every entry fits, that is when totalList - 1 is at most
        // listOffset.
        if (totalList - 1 <= listOffset)
        {
            scrollBarPointer.gameObject.SetActive(false);
            if (scrollBarBG != null)
            {
                scrollBarBG.gameObject.SetActive(false);
            }
        }
        else
        {
            scrollBarPointer.gameObject.SetActive(true);
            if (scrollBarBG != null)
            {
                scrollBarBG.gameObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Editor buttons are read as buttonAr[row].layoutRow[column]. Short or missing rows leave
    /// their slots null.
    /// </summary>
    protected override void AssignButtonFromEditor()
    {
        if(col != 0 && row != 0)
        {
            chemistButtonAr = new ChemistCustomButton[col,row];
        
            for(int i = 0; i < col; i++)
            {
                for(int j = 0; j < row; j++)
                {
                    int tempBtnAr = buttonAr.GetLength(0);
                    int tempLayout = j < tempBtnAr ? buttonAr[j].layoutRow.GetLength(0) : 0;
                    if (j < tempBtnAr)
                    {
                        if (i < tempLayout)
                        {
                            var tempButton = buttonAr[j].layoutRow[i];
                        
                            if(tempButton != null)
                            {
                                chemistButtonAr[i,j] = tempButton;
                            }
                        }
                    }
                }
            }
        }
        
        ArrangeButtons();
    }
    
    
    //MISC///////////////////////////////////////
    public int GetMinOffset{ get { return minListOffset; } }
    public int GetMaxOffset{ get { return maxListOffset; } }
    /////////////////////////////////////////////

}
