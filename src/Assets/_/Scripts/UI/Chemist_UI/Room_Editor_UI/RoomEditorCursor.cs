/*
 * Drives the room editor's grid cursor, which moves in 32-unit cells with grid y running downward
 * as negative local y. It has three states. EditMode gives a one-cell selection cursor with an
 * arrow. SetCursor carries objects whose sprites and up to 3×3 footprint cells follow Move and
 * Rotate. Snap places the cursor over an already placed object, and the next Move jumps outside
 * that object and raises OnSnapEnded. col and row hold the current footprint and feed the cells,
 * the rotate hints and maxPos. ResetCursor clears state between these uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomEditorCursor : MonoBehaviour
{
    /// <summary>
    /// Size of one grid cell in local units; grid (x, y) maps to local (x·32, −y·32).
    /// </summary>
    private const int GRID_SIZE = 32;
    
    [SerializeField] private SpriteRenderer bedSprite;
    [SerializeField] private SpriteRenderer floorSprite;
    [SerializeField] private Transform objectContainer;
    [SerializeField] private Transform deskContainer;

    [SerializeField] private Transform gridContainer;
    
    private readonly Color OBJECT_SELECTED_COLOR = new Color(155f/255f, 100f/255f, 145f/255f);
    private readonly Vector3 ARROW_DEFAULT_POSITION = new Vector3(16f, 24f, -5f);
    private readonly Vector3 ARROW_BED_POSITION = new Vector3(33f, 28f, -5f);
    private readonly Vector3 FLIP_SCALE = new Vector3(-1f,1f,1f);
    private readonly Vector3 DEFAULT_SCALE = new Vector3(1f, 1f, 1f);
    
    private int currentX;
    private int currentY;
    private int col;
    private int row;

    /// <summary>
    /// Renderers cached in Awake and reused as a pool. An object needs no more sprite pieces, and a
    /// carried set no more desk objects, than these arrays hold.
    /// </summary>
    private SpriteRenderer[] objectSpriteAr;
    private SpriteRenderer[] deskSpriteAr;

    /// <summary>
    /// Nine footprint cells. The first index is the row and the second the column, filled in child
    /// order so the first three children form row 0.
    /// </summary>
    private RoomEditorGrid[,] cursorGridAr;

    private GlobalEnum.Direction cursorDirection = GlobalEnum.Direction.Bottom;

    [SerializeField] private GameObject cursorArrow;
    [SerializeField] private GameObject rotateLHint;
    [SerializeField] private GameObject rotateRHint;
    /// <summary>
    /// The object whose size, direction and sprite define the cursor. In a carried set it is the
    /// first element, and desk objects are placed relative to it.
    /// </summary>
    private StoredRoomObject baseRoomObject = null;
    private List<GlobalEnum.Direction> directionList;

    private List<StoredRoomObject> activeObjectList;
    /// <summary>
    /// True from Snap until ResetCursor. It switches Move from shifting objects to jumping out of
    /// the snapped footprint.
    /// </summary>
    private bool onSnap = false;
    public EventHandler OnSnapStart;
    public EventHandler OnSnapEnded;
    
    void Awake()
    {
        deskSpriteAr = deskContainer.GetComponentsInChildren<SpriteRenderer>();
        objectSpriteAr = objectContainer.GetComponentsInChildren<SpriteRenderer>();
        cursorGridAr = new RoomEditorGrid[3,3];
        
        baseRoomObject = new StoredRoomObject();
        RoomEditorGrid[] _gridAr = gridContainer.GetComponentsInChildren<RoomEditorGrid>();
        int _index = 0;
        for (int y = 0; y < 3; y++) {
            for (int x = 0; x < 3; x++) {
                cursorGridAr[y,x] = _gridAr[_index];
                _index++;
            }
        }

        // Created before the ResetCursor call below, because ResetCursor clears this list.
        activeObjectList = new List<StoredRoomObject>();
        
        ResetCursor();
    }

    #region Activity Methods

    public void SetCursor(StoredRoomObject _roomObject)
    {
        // ResetCursor empties whatever list activeObjectList holds and nulls the base before the
        // new object is added.
        ResetCursor();
        cursorArrow.SetActive(false);

        active = true;
        baseRoomObject = _roomObject;
        activeObjectList.Add(baseRoomObject);
        RoomObjectSO _object = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(baseRoomObject.roomObjectID);
        // The footprint depends on direction, so col and row are taken for the object's current
        // facing.
        Vector2Int _gridSize = _object.GetObjectSize(baseRoomObject.direction);
        col = _gridSize.x;
        row = _gridSize.y;
        
        directionList = _object.GetRoomObjectDirectionList;

        SetCursorSprite(_roomObject);
        SetObjectGrid();
        SetRotateCursorHint();
    }

    public void SetCursor(List<StoredRoomObject> _roomObjectList)
    {
        // An empty list leaves the cursor unchanged.
        if (_roomObjectList.Count <= 0)
            return;
        
        ResetCursor();
        cursorArrow.SetActive(false);

        active = true;
        this.activeObjectList = _roomObjectList; //set by reference
        // Element 0 is the base: its size sets col and row, and desk objects are offset from its
        // position.
        baseRoomObject = _roomObjectList[0];
        
        RoomObjectSO _object = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(baseRoomObject.roomObjectID);
        Vector2Int _gridSize = _object.GetObjectSize(baseRoomObject.direction);
        col = _gridSize.x;
        row = _gridSize.y;
        
        directionList = _object.GetRoomObjectDirectionList;

        SetCursorSprite(baseRoomObject);

        // Desk sprites are set after SetCursorSprite because that call's ClearSprite hides every
        // desk renderer.
        List<StoredRoomObject> _deskList = activeObjectList.FindAll(x => x.isDeskObject);
        SetDeskObjectCursor(_deskList);
        // Runs after the sprites because ClearSprite switches every footprint cell off.
        SetObjectGrid();
        SetRotateCursorHint();
        
        
    }
    
    #endregion

    #region Setter
    
    private void SetCursorSprite(StoredRoomObject _roomObject)
    {
        RoomObjectSO _object = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_roomObject.roomObjectID);
        Sprite _sprite = _object.GetRoomObjectSprite(_roomObject.direction);
        // The base sits at cell offset (0, 0), so its sprite goes to the object's own cursor
        // position.
        Vector3 _cursorOffset = _roomObject.GetRoomObjectCursorPos(0, 0);
        
        List<RoomObjectSpriteTracker> _spriteList = _object.GetRoomObjectSpriteList(_roomObject.direction);
        
        ClearSprite();
        // Each level draws through a different renderer; a level not matched here leaves every
        // sprite hidden.
        switch (_object.GetRoomObjectLevel) {
            case RoomObjectEnum.RoomObjectLevel.GROUND:
            {
                floorSprite.gameObject.SetActive(true);
                floorSprite.sprite = _sprite;
                floorSprite.transform.localPosition = _cursorOffset;
                break;
            }
            case RoomObjectEnum.RoomObjectLevel.NORMAL:
            case RoomObjectEnum.RoomObjectLevel.TABLE:
            case RoomObjectEnum.RoomObjectLevel.WALL:
            {
                // The bed skips the sprite pieces and shows the dedicated bed renderer, which
                // SetBedCursor positions and tints.
                if(_roomObject.roomObjectID != ChemistFurnitureEnum.RoomObjectID.FURNITURE_OBJECT_BED){
                    for (int i = 0; i < _spriteList.Count; i++) {
                        objectSpriteAr[i].gameObject.SetActive(true);
                        objectSpriteAr[i].sprite = _spriteList[i].sprite;
                        // Facing Right mirrors each piece with x scale −1. Any other facing resets
                        // the scale to 1, since the renderers are reused.
                        if (_roomObject.direction == GlobalEnum.Direction.Right)
                        {
                            objectSpriteAr[i].transform.localScale = FLIP_SCALE;
                        }
                        else
                        {
                            objectSpriteAr[i].transform.localScale = DEFAULT_SCALE;
                        }
                        objectSpriteAr[i].transform.localPosition = _spriteList[i].pos;
                    }

                    objectContainer.transform.localPosition = _cursorOffset;
                }
                else
                {
                    bedSprite.gameObject.SetActive(true);
                }
                break;
            }
            case RoomObjectEnum.RoomObjectLevel.DESK:
            {
                deskSpriteAr[0].gameObject.SetActive(true);
                deskSpriteAr[0].sprite = _sprite;
                deskSpriteAr[0].transform.localPosition = _cursorOffset;
                break;
            }
        }
    }

    private void SetDeskObjectCursor(List<StoredRoomObject> _deskObject)
    {
        int _x, _y;
        for (int i = 0; i < _deskObject.Count; i++) {
            // Cell offset from the base: a desk object at (5, 3) with the base at (4, 2) is drawn
            // at offset (1, 1).
            _x = _deskObject[i].position.x - baseRoomObject.position.x;
            _y = _deskObject[i].position.y - baseRoomObject.position.y;
            Sprite _sprite = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_deskObject[i].roomObjectID).GetRoomObjectSprite(_deskObject[i].direction);
            Vector3 _cursorOffset = _deskObject[i].GetRoomObjectCursorPos(_x, _y);
            
            deskSpriteAr[i].gameObject.SetActive(true);
            deskSpriteAr[i].sprite = _sprite;
            deskSpriteAr[i].transform.localPosition = _cursorOffset;
        }
    }
    
    public void SetCursorPosition(int _x, int _y)
    {
        currentX = _x;
        currentY = _y;
        Vector3 _pos = Vector3.zero;
        // Example: cell (3, 2) becomes local (96, −64).
        _pos.x = currentX * GRID_SIZE;
        _pos.y = currentY * -GRID_SIZE;
        transform.localPosition = _pos;
        // Refreshes the footprint cells, which also clears any red disabled state set through
        // canPlace.
        SetObjectGrid();
    }
    
    private void SetRotateCursorHint()
    {
        rotateLHint.SetActive(canRotate);
        rotateRHint.SetActive(canRotate);
        
        float yOffsetBase = 0f;
        Vector3 _rotateLPos = rotateLHint.transform.localPosition;
        Vector3 _rotateRPos = rotateRHint.transform.localPosition;

        // Hints sit at y 22 for one row, 0 for two and −22 for three. The right hint is placed 12
        // units past the footprint, so col 2 gives x 76; the left hint keeps its x.
        yOffsetBase = 22 - ((row-1) * 22);
        _rotateLPos.y = yOffsetBase;
        _rotateRPos.y = yOffsetBase;
        _rotateRPos.x = (col * GRID_SIZE) + 12;

        rotateLHint.transform.localPosition = _rotateLPos;
        rotateRHint.transform.localPosition = _rotateRPos;
    }

    #endregion

    #region Generic Method

    public void EditMode()
    {
        ResetCursor();
        active = true;
        cursorArrow.SetActive(true);
        // After ResetCursor only cell [0,0] stays on, giving a one-cell selection cursor with the
        // arrow shown.
        for (int y = 0; y < 3; y++) {
            for (int x = 0; x < 3; x++) {
                cursorGridAr[x,y].active = false;
            }
        }
        
        cursorGridAr[0,0].active = true;
    }
    
    public void Move(int _x, int _y)
    {
        //param : _x  //-1 is left, 1 is right
        //param : _y  //-1 is up, 1 is down
        int _unitGridMove = GRID_SIZE;

        Vector3 _pos = Vector3.zero;
        // Normal move: the cursor and every carried object shift by the same step, so their
        // relative layout is kept.
        if (!onSnap)
        {
            currentX += _x;
            currentY += _y;
            
           
            for (int i = 0; i < activeObjectList.Count; i++) {
            
                activeObjectList[i].position.x += _x;
                activeObjectList[i].position.y += _y;
            }
        }
        else
        {
            int _horizontalGrid = 0;
            int _verticalGrid = 0;

            // Integer division picks the middle cell of a footprint at least 3 wide or tall: col 3
            // gives 1 and col 4 gives 2. Narrower footprints use 0. RoundToInt receives an already
            // truncated int.
            if (col >= 3) _horizontalGrid = Mathf.RoundToInt(col/2);
            if (row >= 3) _verticalGrid = Mathf.RoundToInt(row / 2);
            
            //horizontal count
            if (_x == -1)
            {
                // Left and up step one cell past the near edge; right and down step col or row
                // cells to land just past the far edge. Example: a 3×3 object snapped at (4, 2)
                // and moved right gives (7, 3).
                currentX += _x;
                currentY += _verticalGrid;
            }
            else if (_x == 1)
            {
                currentX += col;
                currentY += _verticalGrid;
            }
            
            //vertical grid count
            if (_y == -1)
            {
                currentX += _horizontalGrid;
                currentY += _y;
            }
            else if (_y == 1)
            {
                currentX += _horizontalGrid;
                currentY += row;
            }

            // ResetCursor leaves snap mode and clears the carried list, so the cursor is a single
            // cell again before listeners are told.
            ResetCursor();
            cursorGridAr[0,0].active = true;
            
            //callback
            if (OnSnapEnded != null)
            {
                OnSnapEnded.Invoke(this, EventArgs.Empty);
            }
        }
        
          _pos.x = currentX * _unitGridMove;
        _pos.y = currentY * -_unitGridMove;
        transform.localPosition = _pos;
    }

    /// <summary>
    /// Places the cursor over an existing object. The cursor cell becomes the object's position and
    /// col/row its footprint, while baseRoomObject and the carried list are left as they are.
    /// </summary>
    public void Snap(StoredRoomObject _roomObject)
    {
        RoomObjectSO _object = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_roomObject.roomObjectID);
        Vector2Int _objectSize = _object.GetObjectSize(_roomObject.direction);
        Vector2 _offset = _object.GetObjectOffset(_roomObject.direction);
          
        currentX = _roomObject.position.x;
        currentY = _roomObject.position.y;
        col = _objectSize.x;
        row = _objectSize.y;
        Vector3 _pos = Vector3.zero;
        _pos.x = currentX * GRID_SIZE;
        _pos.y = currentY * -GRID_SIZE;
        transform.localPosition = _pos;

        Vector3 arrowPos = cursorArrow.transform.localPosition;
        // x is half the footprint width (col·16) plus the object offset, so a 2×2 object with zero
        // offset puts the arrow at (32, 0).
        arrowPos.x = (col * 16) + _offset.x;
        arrowPos.y = GRID_SIZE - ((row-1) * GRID_SIZE) + _offset.y;
        cursorArrow.transform.localPosition = arrowPos;

        
        
        
        // All footprint cells are switched off while snapped, leaving the arrow as the marker.
        for (int y = 0; y < 3; y++) {
            for (int x = 0; x < 3; x++) {
                cursorGridAr[x,y].active = false;
            }
        }
        
        onSnap = true;
    }

    public void SetBedCursor(GlobalEnum.Direction _direction)
    {
        bedSprite.gameObject.SetActive(true);
        bedSprite.color = OBJECT_SELECTED_COLOR;

        Vector3 _pos = bedSprite.transform.localPosition;
        // Only Top and Bottom move the bed sprite, to x 64 and 32; other directions keep its
        // current x.
        switch (_direction) {
            case GlobalEnum.Direction.Top:
            {
                _pos.x = GRID_SIZE*2f;
                break;
            }
            case GlobalEnum.Direction.Bottom:
            {
                _pos.x = GRID_SIZE;
                
                break;
            }
        }
        
        bedSprite.transform.localPosition = _pos;
        cursorArrow.transform.localPosition = ARROW_BED_POSITION;
    }

    public void HideBedCursor()
    {
        bedSprite.gameObject.SetActive(false);
    }

    public void Rotate(int _value)
    {
        RoomObjectSO _object = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(baseRoomObject.roomObjectID);

        int _dirIndex = 0;
        int _maxDirection = directionList.Count;
        
        #region BedLogicRotate
        if (baseRoomObject.roomObjectID == ChemistFurnitureEnum.RoomObjectID.FURNITURE_OBJECT_BED)
        {
            // Finds the current direction's index; if it is not in the list, the index stays 0.
            for (int i = 0; i < directionList.Count; i++) {
                if (baseRoomObject.direction == directionList[i]) {
                    _dirIndex = i;
                }
            }

            // Wraps only to the far end: with four directions, 3 + 1 becomes 0 and 0 − 1 becomes
            // 3.
            _dirIndex += _value;
            if (_dirIndex >= _maxDirection) {
                _dirIndex = 0;
            }

            if (_dirIndex < 0) {
                _dirIndex = _maxDirection - 1;
            }
            baseRoomObject.direction = directionList[_dirIndex];
            // The bed path keeps col and row and redraws through SetBedCursor instead of
            // SetCursorSprite.
            SetBedCursor(directionList[_dirIndex]);
            SetObjectGrid();
            SetRotateCursorHint();
            return;
        }
        #endregion
        
        for (int i = 0; i < directionList.Count; i++) {
            if (baseRoomObject.direction == directionList[i]) {
                _dirIndex = i;
            }
        }

        if (directionList.Count > 0) {
            _dirIndex += _value;
            if (_dirIndex >= _maxDirection) {
                _dirIndex = 0;
            }

            if (_dirIndex < 0) {
                _dirIndex = _maxDirection - 1;
            }

            baseRoomObject.direction = directionList[_dirIndex];
            // Width and height are read again for the new facing, since the size depends on
            // direction.
            col = _object.GetObjectSize(baseRoomObject.direction).x;
            row = _object.GetObjectSize(baseRoomObject.direction).y;
            SetCursorSprite(baseRoomObject);
            
            
            
            RecalculateDeskObjectPosition();

            SetObjectGrid();
            SetRotateCursorHint();
        }
    }
    
    public void SetObjectGrid()
    {
        for (int y = 0; y < 3; y++) {
            for (int x = 0; x < 3; x++) {
                // A cell is on when its row index is below row and its column index is below col.
                // A 2×1 footprint (col 2, row 1) lights [0,0] and [0,1]. Larger footprints show
                // only their first 3×3 cells.
                cursorGridAr[x,y].active = (x < row)&& (y < col);
                cursorGridAr[x,y].enable = true;
            }
        }
    }

    private void RecalculateDeskObjectPosition()
    {
        int _w, _h, _dx, _dy, _oldDx, _oldDy;

        List<StoredRoomObject>  _deskList = activeObjectList.FindAll(x => x.isDeskObject);
        _w = baseRoomObject.position.x;
        _h = baseRoomObject.position.y;
        
        for (int i = 0; i < _deskList.Count; i++) {
            _dx = _deskList[i].position.x;
            _dy = _deskList[i].position.y;

            // Swaps each desk object's x and y offset from the base. With the base at (4, 2) and a
            // desk at (6, 3), the offset (2, 1) becomes a sprite offset of (1, 2) and a stored
            // position of (5, 4).
            _oldDx = _dx - _w;
            _oldDy = _dy - _h;

            deskSpriteAr[i].transform.localPosition = _deskList[i].GetRoomObjectCursorPos(_oldDy,_oldDx);
            _deskList[i].position.x = _w + (_dy - _h);
            _deskList[i].position.y = _h + (_dx - _w);
        }
    }
    
    public void ResetCursor()
    {
        ClearSprite();
        col = 1;
        row = 1;
        cursorArrow.SetActive(true);
        cursorArrow.transform.localPosition = ARROW_DEFAULT_POSITION;
        
        // After SetCursor with a list, this is the caller's list, which is emptied here too.
        activeObjectList.Clear();
        baseRoomObject = null;
        // Move checks onSnap, so leaving it set would make the next move jump as if still over a
        // snapped object.
        onSnap = false; //<- needed
        
        

        rotateLHint.SetActive(false);
        rotateRHint.SetActive(false);
    }
    
    private void ClearSprite()
    {
        bedSprite.gameObject.SetActive(false);
        for (int i = 0; i < objectSpriteAr.Length; i++) {
            objectSpriteAr[i].gameObject.SetActive(false);
        }

        floorSprite.gameObject.SetActive(false);

        for (int i = 0; i < deskSpriteAr.Length; i++) {
            deskSpriteAr[i].gameObject.SetActive(false);
        }
        
        for (int y = 0; y < 3; y++) {
            for (int x = 0; x < 3; x++) {
                cursorGridAr[x,y].active = false;
            }
        }
    }

    #endregion
    
    #region GETTER

    public int GetCurrentX => currentX;
    public int GetCurrentY => currentY;

    public int GetCursorWidth => col;
    public int GetCursorHeight => row;
    
    public bool isSnapping => onSnap;
    
    public ChemistFurnitureEnum.RoomObjectID GetRoomObjectID
    {
        get
        {
            if (baseRoomObject != null) {
                return baseRoomObject.roomObjectID;
            }
            return ChemistFurnitureEnum.RoomObjectID.NONE;
        }
    }

    /// <summary>
    /// Reads baseRoomObject directly, so it is only valid while an object is carried; ResetCursor
    /// sets it to null.
    /// </summary>
    public GlobalEnum.Direction GetCursorDirection => baseRoomObject.direction;

    public List<StoredRoomObject> GetRoomObjectList => activeObjectList;
    
    /// <summary>
    /// Write-only. True tints every sprite with the default color and enables all nine cells; false
    /// tints them red and disables the cells.
    /// </summary>
    public bool canPlace
    {
        set
        {
            if (value) {
                bedSprite.color = StaticParameter.DEFAULT_COLOR;
                floorSprite.color = StaticParameter.DEFAULT_COLOR;
                for (int i = 0; i < objectSpriteAr.Length; i++) {
                    objectSpriteAr[i].color = StaticParameter.DEFAULT_COLOR;
                }
                for (int i = 0; i < deskSpriteAr.Length; i++) {
                    deskSpriteAr[i].color = StaticParameter.DEFAULT_COLOR;
                }
            }
            else {
                bedSprite.color = StaticParameter.RED_TEXT_COLOR;
                floorSprite.color = StaticParameter.RED_TEXT_COLOR;
                for (int i = 0; i < objectSpriteAr.Length; i++) {
                    objectSpriteAr[i].color = StaticParameter.RED_TEXT_COLOR;
                }
                for (int i = 0; i < deskSpriteAr.Length; i++) {
                    deskSpriteAr[i].color = StaticParameter.RED_TEXT_COLOR;
                }
            }

            for (int y = 0; y < 3; y++) {
                for (int x = 0; x < 3; x++) {
                    cursorGridAr[x,y].enable = value;
                }
            }
            
            
        }
    }

    /// <summary>
    /// Rotation is offered only for a single carried object with at least two directions.
    /// </summary>
    public bool canRotate
    {
        get
        {
            if (baseRoomObject == null)
                return false;
            
            if (activeObjectList.Count > 1)
                return false;

            if (directionList.Count <= 1)
                return false;
            
            return true;
        }
    }

    public bool active
    {
        set => gameObject.SetActive(value);
    }

    /// <summary>
    /// Local position of the footprint's far corner: at (96, −64) with col 2 and row 1 it is (160,
    /// −96).
    /// </summary>
    public Vector3 maxPos
    {
        get
        {
            Vector3 _pos = transform.localPosition;
            _pos.x += (col * 32);
            _pos.y -= (row * 32);

            return _pos;
        }
    }
    
    #endregion
}
