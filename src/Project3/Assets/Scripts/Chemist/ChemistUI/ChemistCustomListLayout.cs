using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds one row or column of buttons from the prefab at runtime. The container and scroll pointer
/// move so that a window of listOffset + 1 entries stays around the cursor.
/// </summary>
public class ChemistCustomListLayout : ChemistButtonLayoutData //This class to create repetition layout such list or  grid UI
{
    [SerializeField] private bool verticalList = true;//scroll list on vertical direction
    
    [SerializeField] private GameObject listContainer;//the container for all list of layout object (this container will move depend on size of layout)
    [SerializeField] private ChemistCustomButton chemistListButtonPrefab;//prefab object to create a secondary layout(repetition layout), before Create() use chemistListButtonPrefab variable to initialize it
    [SerializeField] private Vector3 listLayoutStartingPoint;//the starting layout position
    [SerializeField] private int listContainerSize;//the size of each listbutton which include list object and the gap(padding) between objects
    [SerializeField] private int listSpriteSize;//the size of the list object sprite
    
    protected Vector3 listLayoutMovementVector = new Vector3();
    protected Vector3 pointerPosition = new Vector3();
    protected Vector3 pointerDefaultPosition = new Vector3();
    protected Vector3 pointerMaxPosition = new Vector3();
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
    [SerializeField] private tk2dSlicedSprite scrollBarPointer;
    [SerializeField] protected TextMeshProUGUI currentListNumberTxt;
    [SerializeField] protected TextMeshProUGUI totalListNumberTxt;
    
    [SerializeField] private ChemistArrowUI upArrow;
    [SerializeField] private ChemistArrowUI downArrow;

    public override void InitChemistCustomLayout()
    {
        listLayoutMovementVector = StaticParameter.VECTOR_ZERO;
        
        //If verticalList true then total list will have 'row' amount else 'col' amount
        if (verticalList)
        {
            // Only one axis is used. A vertical list takes its length from row, a horizontal one
            // from col.
            totalList = row;
        }
        else
        {
            totalList = col;
        }

        //This buttonAr variable need to have chemistListButtonPrefab prefab in every element
        //Because after calling this init function
        //the chemist layout will start to looping all buttonAr to initialize the layout
        chemistButtonAr = new ChemistCustomButton[col, row];

        //reset min point and max point
        minListOffset = 0;
        maxListOffset = listOffset;
        
        ChemistCustomButton tempButton = null;
        Vector3 tempVector = StaticParameter.VECTOR_ZERO;
        // Every created button gets the same local z of -10; only x and y vary per entry.
        tempVector.z = -10f;

        //loop int the list which include total list
        for (int i = 0; i < totalList; i++)
        {
            tempButton = Instantiate(chemistListButtonPrefab, listContainer.transform);
            if (verticalList)
            {
                tempVector.x = listLayoutStartingPoint.x;
                // A vertical list grows downward. For example, i = 2, listSpriteSize 50 and a
                // start y of 0 give y = -100.
                tempVector.y = i * -listSpriteSize + listLayoutStartingPoint.y;
            }
            else
            {
                // A horizontal list grows to the right by listSpriteSize per entry.
                tempVector.x = i * listSpriteSize + listLayoutStartingPoint.x;
                tempVector.y = listLayoutStartingPoint.y;
            }
            tempButton.transform.localPosition = tempVector;
            
            
            //respond for controller / input button position
            if (verticalList)
            {
                // A vertical list fills column 0 only, so col must be at least 1 or this index
                // throws.
                chemistButtonAr[0, i] = tempButton;
            }
            else
            {
                chemistButtonAr[i, 0] = tempButton;
            }
        }
        
        //We can use listOffset (the amount visible list) to get the maxContainerSize,
        //but this a dummy solution to make sure the maxContainerSize right because sometimes if :
        //the total list less than listOffset then this code 'maxContainerSize = listOffset * listSpriteSize;'
        //would make weird behavior
        maxContainerSize = (totalList - 1) * listSpriteSize - (listOffset * listSpriteSize);
        
        pointerPosition = StaticParameter.VECTOR_ZERO;
        if (scrollBarPointer != null)
        {
            pointerDefaultPosition = scrollBarPointer.transform.localPosition;
            
            var scrollBarDimension = scrollBarPointer.dimensions;
            //Modifying pointer size based on total list row / column
            scrollBarDimension.y = (listContainerSize / totalList) * (listOffset + 1);
            // The scroll track is treated as 184 units long. The same 184 is used to compute the
            // free track length below, so both values must stay equal.
            if (scrollBarDimension.y > 184)
            {
                scrollBarDimension.y = 184;
            }
            scrollBarPointer.dimensions = scrollBarDimension;
            
            
            //pointer min position + pointer max position
            float tempPointerSize = 184f - scrollBarDimension.y;
            // This is the pointer travel per one-entry scroll. With the numbers above it is (184 -
            // 72) / (10 - 4) ≈ 18.67.
            pointerPositionModify = tempPointerSize / (totalList - (listOffset + 1));
            
            pointerMaxPosition = scrollBarPointer.transform.localPosition;
            // The lowest pointer position is the starting position moved down by the free track
            // length.
            pointerMaxPosition.y -= tempPointerSize;
        }

        if (totalListNumberTxt != null)
        {
            totalListNumberTxt.text = totalList.ToString();
        }
        
        // This hook runs last, once every button exists in chemistButtonAr.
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

    /// <summary>
    /// In a vertical list, horizontal input jumps a whole page of listOffset entries, and vertical
    /// input then moves one entry. A horizontal list ignores _y.
    /// </summary>
    public override ChemistCustomButton GetButtonOnNavigate(int _x, int _y)
    {
        ChemistCustomButton currentButton = null;

        if (verticalList)
        {
            SkipListContainer(_x * listOffset);
            MoveListCursor(_y);
        }
        else
        {
            MoveListCursor(_x);
        }
        
        if (verticalList)
        {
            currentButton = chemistButtonAr[0, currentActiveListID];
        }
        else
        {
            currentButton = chemistButtonAr[currentActiveListID, 0];
        }

        // The previous button is only told the cursor left when the target actually changed.
        if (lastHoveredButton != currentButton && lastHoveredButton != null)
        {
            lastHoveredButton.OnCursorLeave();
        }
        
        //Check if current active object is not null and this object is not the same with
        //the last active object, if true then set this current active object
        if (currentButton != null && currentButton != lastHoveredButton)
        {
            buttonCursor.SetCursorTarget(currentButton);
            SetListDetailInfo(currentButton);
            currentButton.OnCursorIn(true);
            lastActiveListID = currentActiveListID;
            lastHoveredButton = currentButton;
        }
        
        
        // After any move, the window is kept listOffset wide and never starts below 0.
        if (maxListOffset < listOffset)
        {
            maxListOffset = listOffset;
        }
        minListOffset = maxListOffset - listOffset;
        if (minListOffset < 0)
        {
            minListOffset = 0;
        }

        if (currentListNumberTxt != null)
        {
            // The counter is shown one-based, so entry 0 displays as 1.
            currentListNumberTxt.text = (currentActiveListID + 1).ToString();
        }
        
        return currentButton;
    }
    
    //Move list cursor
    protected virtual void MoveListCursor(int _moveAmount)
    {
        // A zero move returns before anything, including the arrow visibility.
        if (_moveAmount == 0) return;

        currentActiveListID += _moveAmount;
        if (verticalList)
        {
            // Entries sit at negative y, so moving the cursor down moves the container up. The
            // pointer is moved the opposite way by subtraction below.
            listLayoutMovementVector.y = listSpriteSize * _moveAmount;
            pointerPosition.y = _moveAmount * pointerPositionModify;
        }
        else
        {
            listLayoutMovementVector.x = -listSpriteSize * _moveAmount;
            pointerPosition.x = _moveAmount * pointerPositionModify;
        }

        //reset
        if (currentActiveListID > totalList - 1)
        {
            // Past the last entry the cursor wraps to the first, and the container and pointer
            // snap back to their start.
            currentActiveListID = 0;
            minListOffset = 0;
            maxListOffset = listOffset;
            //back to top
            listContainer.transform.localPosition = StaticParameter.VECTOR_ZERO;
            if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerDefaultPosition;
        }
        else if (currentActiveListID < 0)
        {
            // Before the first entry the cursor wraps to the last, and the container jumps
            // straight to maxContainerSize.
            currentActiveListID = totalList - 1;
            maxListOffset = totalList - 1;
            minListOffset = maxListOffset - listOffset;
            //back to bot
            if (verticalList)
            {
                listLayoutMovementVector.y = maxContainerSize;    
            }
            else
            {
                listLayoutMovementVector.x = -maxContainerSize;
            }
            
            if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerMaxPosition;
            listContainer.transform.localPosition = listLayoutMovementVector;
        }
        
        // The window shifts only when the cursor leaves [minListOffset, maxListOffset]. After
        // either wrap the cursor already lies inside the reset window, so this shift is skipped.
        if (currentActiveListID < minListOffset || currentActiveListID > maxListOffset)
        {
            maxListOffset += _moveAmount;
            minListOffset = maxListOffset - listOffset;
            //move the layout 
            listContainer.transform.localPosition += listLayoutMovementVector;
            //move the pointer
            if (scrollBarPointer != null) scrollBarPointer.transform.localPosition -= pointerPosition;
        }

        // Arrows show only when entries exist beyond the window on that side.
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
    
    //teleport to the object based on list offset movement
    protected virtual void SkipListContainer(int _moveAmount)
    {
        // This jumps a whole page at once. Unlike MoveListCursor, an overshoot clamps to the ends
        // instead of wrapping.
        if (_moveAmount == 0) return;

        currentActiveListID += _moveAmount;
        
        if (verticalList)
        {
            listLayoutMovementVector.y = listSpriteSize * _moveAmount;
            pointerPosition.y = _moveAmount * pointerPositionModify;
        }
        else
        {
            listLayoutMovementVector.x = listSpriteSize * _moveAmount;
            pointerPosition.x = _moveAmount * pointerPositionModify;
        }

        maxListOffset += _moveAmount;
        minListOffset = maxListOffset - listOffset;

        //move the layout 
        listContainer.transform.localPosition += listLayoutMovementVector;
        //move the pointer
        if (scrollBarPointer != null) scrollBarPointer.transform.localPosition -= pointerPosition;

        // The container position is read after the move so it can be clamped to the range 0 to
        // maxContainerSize.
        float tempCompareVar = 0;
        
        if (verticalList)
        {
            tempCompareVar = listContainer.transform.localPosition.y;
        }
        else
        {
            tempCompareVar = listContainer.transform.localPosition.x;
        }
        
        
        // Overshoot clamps the cursor ID and rebuilds the window at that end.
        if (currentActiveListID > totalList - 1)
        {
            currentActiveListID = totalList - 1;
            maxListOffset = totalList - 1;
            minListOffset = maxListOffset - listOffset;
        }
        else if (currentActiveListID < 0)
        {
            currentActiveListID = 0;
            maxListOffset = listOffset;
            minListOffset = 0;
        }
        
        //reset cursor if container position is already out of range
        if (verticalList)
        {
            // Past the far end, the container, window and pointer all snap to their end values.
            if (tempCompareVar > maxContainerSize)
            {
                listLayoutMovementVector.y = maxContainerSize;
                listContainer.transform.localPosition = listLayoutMovementVector;
                maxListOffset = totalList - 1;
                minListOffset = maxListOffset - listOffset;
                if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerMaxPosition;
            }
            else if (tempCompareVar < 0)
            {
                listContainer.transform.localPosition = StaticParameter.VECTOR_ZERO;
                maxListOffset = listOffset;
                minListOffset = 0;
                if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerDefaultPosition;
            }
        }
        else
        {
            if (tempCompareVar > maxContainerSize)
            {
                listLayoutMovementVector.x = maxContainerSize;
                listContainer.transform.localPosition = listLayoutMovementVector;
                maxListOffset = totalList - 1;
                minListOffset = maxListOffset - listOffset;
                if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerMaxPosition;
            }
            else if (tempCompareVar < 0)
            {
                listContainer.transform.localPosition = StaticParameter.VECTOR_ZERO;
                maxListOffset = listOffset;
                minListOffset = 0;
                if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerDefaultPosition;
            }
        }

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
    
    //activate if you want dynamicaly change the total list after initialize the layout
    protected void UpdateMaxContainerSize()
    {
        // Container travel from first to last page. For example, totalList 10, listSpriteSize 50
        // and listOffset 3 give 9 * 50 - 3 * 50 = 300. Call this whenever totalList changes after
        // init.
        maxContainerSize = (totalList - 1) * listSpriteSize - (listOffset * listSpriteSize);
    }

    public override void ResetLayout()
    {
        // The container, window and cursor return to the first entry. The hovered button is left
        // as it was.
        listContainer.transform.localPosition = StaticParameter.VECTOR_ZERO;
        maxListOffset = listOffset;
        minListOffset = 0;
        currentActiveListID = 0;
        if (scrollBarPointer != null) scrollBarPointer.transform.localPosition = pointerDefaultPosition;
    }
    
    //set list object image, name, effect
    protected virtual void SetListDetailInfo(ChemistCustomButton _button)
    {
        
    }

    /// <summary>
    /// Hook that runs once at the end of InitChemistCustomLayout.
    /// </summary>
    protected virtual void InitListButtonInfo()
    {
        
    }
}
