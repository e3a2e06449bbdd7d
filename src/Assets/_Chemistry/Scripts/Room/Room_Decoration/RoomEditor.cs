/*
 * Lets the player arrange furniture on a grid room, where each StoredRoomObject holds a cell
 * position and a direction, and its live GameObject is created or destroyed to match
 * storedRoomObjectList. In EDIT the cursor moves cell by cell and finds the objects covering its
 * cell, and the player can pick one up or remove it. Picking an object, or choosing a new one,
 * enters PLACE, where the carried objects follow the cursor until they are placed or cancelled.
 * Desk objects must sit fully inside a table and may overlap tables, while other objects may not
 * overlap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomEditor : MonoBehaviour, IControllable
{
    #region VARIABLE
    public static RoomEditor Instance;

    /// <summary>
    /// Objects placed in the room; picked objects are taken out of it while carried and added back
    /// on place or cancel.
    /// </summary>
    public List<StoredRoomObject> storedRoomObjectList = new List<StoredRoomObject>();

    public EventHandler OnObjectPlace;
    public EventHandler OnObjectRemove;
    public EventHandler OnRoomEditorManagerExit;

    private ControllerActions controller;
    private bool isControllerActive;
    private int controllerEnableFrame;
    private bool isActive;
    private RoomEditorState state;

    /// <summary>
    /// Objects moving with the cursor in PLACE; a carried table brings along the desk objects on
    /// top of it.
    /// </summary>
    private List<StoredRoomObject> carriedObjectList = new List<StoredRoomObject>();
    /// <summary>
    /// Copies of the carried objects taken at pick-up, index-matched with carriedObjectList and
    /// used to put them back on cancel.
    /// </summary>
    private List<StoredRoomObject> carriedOriginList = new List<StoredRoomObject>();
    /// <summary>
    /// True when the carried object came from the selection list rather than from the room, so
    /// cancelling drops it instead of restoring it.
    /// </summary>
    private bool isNewObject;
    /// <summary>
    /// Objects covering the cursor cell in EDIT; foundIndex picks the one that is acted on.
    /// </summary>
    private List<StoredRoomObject> foundObjectList = new List<StoredRoomObject>();
    private int foundIndex;
    #endregion

    #region SERIALIZE FIELD
    [SerializeField] private RoomEditorCursor roomEditorCursor;
    [SerializeField] private RoomEditorObjectFoundList objectFoundList;
    [SerializeField] private Transform roomObjectContainer;
    [SerializeField] private Vector2Int roomSize = new Vector2Int(12, 10);
    #endregion

    #region MONOBEHAVIOUR
    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    private void Update()
    {
        // Skips the frame on which control was enabled, so a press from that frame is not read
        // again here.
        if (!isActive || !isControllerActive || controller == null || Time.frameCount == controllerEnableFrame)
            return;

        switch (state)
        {
            case RoomEditorState.PLACE:
                UpdatePlace();
                break;
            case RoomEditorState.EDIT:
                UpdateEdit();
                break;
        }
    }
    #endregion

    #region INIT
    public void INIT()
    {
        InitController();
        state = RoomEditorState.NONE;
        isActive = false;
        roomEditorCursor.OnSnapEnded = OnSnapEnded;
        HideEditorTools();
    }

    /// <summary>
    /// Destroys every live room object before clearing the list, so no GameObject is left without
    /// an entry.
    /// </summary>
    public void ResetRoomEditor()
    {
        for (int i = 0; i < storedRoomObjectList.Count; i++)
        {
            DestroyRoomObject(storedRoomObjectList[i]);
        }
        storedRoomObjectList.Clear();
        carriedObjectList.Clear();
        carriedOriginList.Clear();
        state = RoomEditorState.NONE;
    }

    public void LoadRoomObjects(List<StoredRoomObject> _roomObjectList)
    {
        ResetRoomEditor();
        for (int i = 0; i < _roomObjectList.Count; i++)
        {
            // Saved objects whose ID has no room object data are skipped and not kept.
            if (RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_roomObjectList[i].roomObjectID) == null)
                continue;

            CreateRoomObject(_roomObjectList[i]);
            storedRoomObjectList.Add(_roomObjectList[i]);
        }
    }
    #endregion

    #region CONTROLLER
    public void InitController()
    {
        // Registers with the controller manager only once.
        if (controller != null)
            return;

        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    public void EnableController()
    {
        isControllerActive = true;
        controllerEnableFrame = Time.frameCount;
    }

    public void DisableController()
    {
        isControllerActive = false;
    }

    public ControllerEnum.ControlType GetControllerType => ControllerEnum.ControlType.ROOM_EDITOR;
    #endregion

    #region EDITOR STATE
    public void Call()
    {
        isActive = true;
        state = RoomEditorState.NONE;
        roomEditorCursor.ResetCursor();
        // Starts the cursor at the room center, e.g. cell 6, 5 for a 12 by 10 room.
        roomEditorCursor.SetCursorPosition(roomSize.x / 2, roomSize.y / 2);
        roomEditorCursor.active = false;

        if (World.GET_GAME_CAMERA != null)
            World.GET_GAME_CAMERA.SetVCamRoomEditor(roomEditorCursor.transform);
    }

    public void Remove()
    {
        // Leaving during PLACE puts a picked object back so it is not lost.
        if (state == RoomEditorState.PLACE)
            CancelCarriedObject();

        isActive = false;
        state = RoomEditorState.NONE;
        HideEditorTools();
        RoomEditorManager.ON_ROOM_EDITOR_EXIT();
    }

    public void EditMode()
    {
        state = RoomEditorState.EDIT;
        roomEditorCursor.EditMode();
        RefreshFoundObject();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.ROOM_EDITOR);
    }

    public void SetSelectedObject(string _roomObjectID)
    {
        ChemistFurnitureEnum.RoomObjectID _id;
        // An unknown ID string or missing data returns to the UI instead of placing anything.
        if (!Enum.TryParse(_roomObjectID, out _id) || RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_id) == null)
        {
            ExitToUI();
            return;
        }

        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_id);
        // Uses the first listed direction, or Bottom when the object lists none.
        GlobalEnum.Direction _direction = _data.GetRoomObjectDirectionList.Count > 0 ? _data.GetRoomObjectDirectionList[0] : GlobalEnum.Direction.Bottom;
        Vector2Int _size = _data.GetObjectSize(_direction);
        // Clamps the start cell so the whole object fits: a 3 wide object in a 12 wide room, with
        // the cursor at x 11, starts at x 9.
        int _x = Mathf.Clamp(roomEditorCursor.GetCurrentX, 0, Mathf.Max(0, roomSize.x - _size.x));
        int _y = Mathf.Clamp(roomEditorCursor.GetCurrentY, 0, Mathf.Max(0, roomSize.y - _size.y));

        StoredRoomObject _object = new StoredRoomObject(_id, _direction, _x, _y);
        carriedObjectList.Clear();
        carriedObjectList.Add(_object);
        carriedOriginList.Clear();
        isNewObject = true;

        roomEditorCursor.SetCursorPosition(_x, _y);
        roomEditorCursor.SetCursor(_object);
        StartPlace();
    }

    private void StartPlace()
    {
        state = RoomEditorState.PLACE;
        objectFoundList.Hide();
        // canPlace is recomputed here and again whenever the carried objects move or turn.
        roomEditorCursor.canPlace = CanPlaceCarried();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.ROOM_EDITOR);
    }

    private void ExitToUI()
    {
        state = RoomEditorState.NONE;
        HideEditorTools();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.UI);
        OnRoomEditorManagerExit?.Invoke(this, EventArgs.Empty);
    }

    private void HideEditorTools()
    {
        roomEditorCursor.ResetCursor();
        roomEditorCursor.active = false;
        objectFoundList.Hide();
    }
    #endregion

    #region PLACE
    private void UpdatePlace()
    {
        Vector2Int _move = GetMoveInput();
        // In PLACE the cursor moves only if its whole footprint stays inside the room.
        if (_move != Vector2Int.zero && CanMoveCursor(_move, roomEditorCursor.GetCursorWidth, roomEditorCursor.GetCursorHeight))
        {
            roomEditorCursor.Move(_move.x, _move.y);
            roomEditorCursor.canPlace = CanPlaceCarried();
        }

        // L1 turns one way and R1 the other; a rotation takes priority over confirm and cancel in
        // the same frame.
        if (roomEditorCursor.canRotate && (controller.L1_BUTTON.WasPressed || controller.R1_BUTTON.WasPressed))
        {
            roomEditorCursor.Rotate(controller.L1_BUTTON.WasPressed ? -1 : 1);
            roomEditorCursor.canPlace = CanPlaceCarried();
        }
        else if (controller.CONFIRM_BUTTON.WasPressed)
        {
            PlaceCarriedObject();
        }
        else if (controller.CANCEL_BUTTON.WasPressed)
        {
            CancelCarriedObject();
            ExitToUI();
        }
    }

    private void PlaceCarriedObject()
    {
        // Confirm does nothing while placement is blocked, so the player stays in PLACE.
        if (!CanPlaceCarried())
            return;

        for (int i = 0; i < carriedObjectList.Count; i++)
        {
            StoredRoomObject _object = carriedObjectList[i];
            // Destroys any leftover instance before creating one at the new cell and direction.
            DestroyRoomObject(_object);
            CreateRoomObject(_object);
            storedRoomObjectList.Add(_object);
        }

        // OnObjectPlace fires only for new objects, with the first carried object's ID as the
        // sender; moving an existing object fires nothing.
        if (isNewObject)
            OnObjectPlace?.Invoke(carriedObjectList[0].roomObjectID, EventArgs.Empty);

        carriedObjectList.Clear();
        carriedOriginList.Clear();
        isNewObject = false;
        ExitToUI();
    }

    private void CancelCarriedObject()
    {
        if (!isNewObject)
        {
            // Restores each carried object's saved state, creates its instance again and adds it
            // back to the room.
            for (int i = 0; i < carriedObjectList.Count && i < carriedOriginList.Count; i++)
            {
                carriedObjectList[i].Clone(carriedOriginList[i]);
                CreateRoomObject(carriedObjectList[i]);
                storedRoomObjectList.Add(carriedObjectList[i]);
            }
        }

        carriedObjectList.Clear();
        carriedOriginList.Clear();
        isNewObject = false;
    }

    private bool CanPlaceCarried()
    {
        for (int i = 0; i < carriedObjectList.Count; i++)
        {
            if (!CanPlace(carriedObjectList[i]))
                return false;
        }
        // An empty carry is never placeable.
        return carriedObjectList.Count > 0;
    }
    #endregion

    #region EDIT
    private void UpdateEdit()
    {
        Vector2Int _move = GetMoveInput();
        // In EDIT the cursor counts as one cell, but while it is snapping to an object the move is
        // always taken and then clamped into the room.
        if (_move != Vector2Int.zero && (roomEditorCursor.isSnapping || CanMoveCursor(_move, 1, 1)))
        {
            roomEditorCursor.Move(_move.x, _move.y);
            ClampEditCursor();
            RefreshFoundObject();
        }

        // With several objects on the cell, R3 cycles through them; e.g. with 3 found, index 2
        // wraps to 0.
        if (controller.R3_BUTTON.WasPressed && foundObjectList.Count > 1)
        {
            foundIndex = (foundIndex + 1) % foundObjectList.Count;
            objectFoundList.ChangeTarget(foundIndex);
            roomEditorCursor.Snap(foundObjectList[foundIndex]);
        }
        else if (controller.CONFIRM_BUTTON.WasPressed && foundObjectList.Count > 0)
        {
            PickObject(foundObjectList[foundIndex]);
        }
        else if (controller.PETAK.WasPressed && foundObjectList.Count > 0)
        {
            RemoveObject(foundObjectList[foundIndex]);
        }
        else if (controller.CANCEL_BUTTON.WasPressed)
        {
            ExitToUI();
        }
    }

    private void OnSnapEnded(object s, EventArgs e)
    {
        ClampEditCursor();
        RefreshFoundObject();
    }

    private void ClampEditCursor()
    {
        // Keeps the cursor's cell inside the room, e.g. x 12 in a 12 wide room becomes 11.
        int _x = Mathf.Clamp(roomEditorCursor.GetCurrentX, 0, roomSize.x - 1);
        int _y = Mathf.Clamp(roomEditorCursor.GetCurrentY, 0, roomSize.y - 1);
        if (_x != roomEditorCursor.GetCurrentX || _y != roomEditorCursor.GetCurrentY)
            roomEditorCursor.SetCursorPosition(_x, _y);
    }

    private void RefreshFoundObject()
    {
        Vector2Int _cell = new Vector2Int(roomEditorCursor.GetCurrentX, roomEditorCursor.GetCurrentY);
        // Collects every stored object whose footprint covers the cursor cell, in list order; the
        // index restarts at the first one and the cursor snaps to it.
        foundObjectList = storedRoomObjectList.FindAll(_o => IsOccupying(_o, _cell));
        foundIndex = 0;

        if (foundObjectList.Count == 0)
        {
            objectFoundList.Hide();
            return;
        }

        List<string> _names = new List<string>();
        for (int i = 0; i < foundObjectList.Count; i++)
        {
            _names.Add(RoomEditorManager.GET_ROOM_OBJECT_BY_ID(foundObjectList[i].roomObjectID).GetRoomObjectName);
        }
        objectFoundList.Set(_names, roomEditorCursor.maxPos);
        objectFoundList.ChangeTarget(foundIndex);
        roomEditorCursor.Snap(foundObjectList[foundIndex]);
    }

    private void PickObject(StoredRoomObject _object)
    {
        carriedObjectList.Clear();
        carriedOriginList.Clear();
        carriedObjectList.Add(_object);

        // Picking a table also carries every desk object fully inside it, so they move together.
        if (_object.isTableObject)
            carriedObjectList.AddRange(storedRoomObjectList.FindAll(_o => _o.isDeskObject && IsInside(_o, _object)));

        for (int i = 0; i < carriedObjectList.Count; i++)
        {
            // The copy is kept so cancel can restore the state the object had at pick-up.
            StoredRoomObject _origin = new StoredRoomObject();
            _origin.Clone(carriedObjectList[i]);
            carriedOriginList.Add(_origin);

            // The object is removed from the room while carried, so it does not block its own
            // placement check.
            storedRoomObjectList.Remove(carriedObjectList[i]);
            DestroyRoomObject(carriedObjectList[i]);
        }

        isNewObject = false;
        roomEditorCursor.SetCursorPosition(_object.position.x, _object.position.y);
        if (carriedObjectList.Count > 1)
            roomEditorCursor.SetCursor(carriedObjectList);
        else
            roomEditorCursor.SetCursor(_object);
        StartPlace();
    }

    private void RemoveObject(StoredRoomObject _object)
    {
        // Beds cannot be removed, and neither can tables with a desk object on them.
        if (_object.isBedObject)
            return;

        if (_object.isTableObject && storedRoomObjectList.Exists(_o => _o.isDeskObject && IsInside(_o, _object)))
            return;

        storedRoomObjectList.Remove(_object);
        DestroyRoomObject(_object);
        // The sender is the removed object's ID.
        OnObjectRemove?.Invoke(_object.roomObjectID, EventArgs.Empty);

        roomEditorCursor.EditMode();
        roomEditorCursor.SetCursorPosition(_object.position.x, _object.position.y);
        RefreshFoundObject();
    }
    #endregion

    #region GRID
    private Vector2Int GetMoveInput()
    {
        Vector2Int _move = Vector2Int.zero;
        // Reads only one direction per frame, checked in the order left, right, up, down; up is -y
        // in grid cells.
        if (controller.Left.WasPressed) _move.x = -1;
        else if (controller.Right.WasPressed) _move.x = 1;
        else if (controller.Up.WasPressed) _move.y = -1;
        else if (controller.Down.WasPressed) _move.y = 1;
        return _move;
    }

    private bool CanMoveCursor(Vector2Int _move, int _width, int _height)
    {
        int _x = roomEditorCursor.GetCurrentX + _move.x;
        int _y = roomEditorCursor.GetCurrentY + _move.y;
        // Bounds check for a _width by _height footprint at the new cell; e.g. a 2 wide cursor at
        // x 10 in a 12 wide room cannot move right, since 11 + 2 > 12.
        return _x >= 0 && _y >= 0 && _x + _width <= roomSize.x && _y + _height <= roomSize.y;
    }

    private Vector2Int GetObjectSize(StoredRoomObject _object)
    {
        Vector2Int _size = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID).GetObjectSize(_object.direction);
        // Sizes below 1 are raised to 1, so every object covers at least one cell.
        return new Vector2Int(Mathf.Max(1, _size.x), Mathf.Max(1, _size.y));
    }

    private bool IsOccupying(StoredRoomObject _object, Vector2Int _cell)
    {
        Vector2Int _size = GetObjectSize(_object);
        // Half-open range: an object at x 2 with width 3 covers cells 2, 3 and 4.
        return _cell.x >= _object.position.x && _cell.x < _object.position.x + _size.x
            && _cell.y >= _object.position.y && _cell.y < _object.position.y + _size.y;
    }

    private bool IsInside(StoredRoomObject _object, StoredRoomObject _container)
    {
        Vector2Int _size = GetObjectSize(_object);
        Vector2Int _containerSize = GetObjectSize(_container);
        return _object.position.x >= _container.position.x && _object.position.x + _size.x <= _container.position.x + _containerSize.x
            && _object.position.y >= _container.position.y && _object.position.y + _size.y <= _container.position.y + _containerSize.y;
    }

    private bool IsOverlap(StoredRoomObject _a, StoredRoomObject _b)
    {
        Vector2Int _sizeA = GetObjectSize(_a);
        Vector2Int _sizeB = GetObjectSize(_b);
        // Axis-aligned overlap test where touching edges do not count, e.g. x 0 with width 2 and
        // an object at x 2 do not overlap.
        return _a.position.x < _b.position.x + _sizeB.x && _b.position.x < _a.position.x + _sizeA.x
            && _a.position.y < _b.position.y + _sizeB.y && _b.position.y < _a.position.y + _sizeA.y;
    }

    private bool CanPlace(StoredRoomObject _object)
    {
        Vector2Int _size = GetObjectSize(_object);
        if (_object.position.x < 0 || _object.position.y < 0 || _object.position.x + _size.x > roomSize.x || _object.position.y + _size.y > roomSize.y)
            return false;

        if (_object.isDeskObject)
        {
            List<StoredRoomObject> _tables = storedRoomObjectList.FindAll(_o => _o.isTableObject);
            // Carried tables count too, so a table and its desk objects can be placed together.
            _tables.AddRange(carriedObjectList.FindAll(_o => _o.isTableObject));
            if (!_tables.Exists(_t => IsInside(_object, _t)))
                return false;
        }

        for (int i = 0; i < storedRoomObjectList.Count; i++)
        {
            StoredRoomObject _other = storedRoomObjectList[i];
            // A desk object and a table may overlap each other, while every other pair, including
            // two desk objects, may not.
            if (_object.isDeskObject != _other.isDeskObject && (_object.isTableObject || _other.isTableObject))
                continue;

            if (IsOverlap(_object, _other))
                return false;
        }
        return true;
    }
    #endregion

    #region ROOM OBJECT
    private void CreateRoomObject(StoredRoomObject _object)
    {
        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID);
        // A direction with no prefab gets an empty GameObject, so the entry still has an instance
        // to move and destroy.
        GameObject _prefab = _data.GetObjectPrefab(_object.direction);
        GameObject _instance;
        if (_prefab != null)
        {
            _instance = Instantiate(_prefab, roomObjectContainer);
        }
        else
        {
            _instance = new GameObject();
            _instance.transform.SetParent(roomObjectContainer, false);
        }

        _instance.name = _object.roomObjectStr;
        _object.SetRoomObject(_instance);
        // Places the instance by mapping its grid cell through the stored object's cursor
        // position.
        _instance.transform.localPosition = _object.GetRoomObjectCursorPos(_object.position.x, _object.position.y);
    }

    private void DestroyRoomObject(StoredRoomObject _object)
    {
        if (_object.roomObject != null)
            Destroy(_object.roomObject);
        _object.roomObject = null;
    }

    public bool IsHaveStoredRoomObject(ChemistFurnitureEnum.RoomObjectID _roomObjectID)
    {
        return storedRoomObjectList.Exists(_o => _o.roomObjectID == _roomObjectID);
    }

    public void RefundDLC(ChemistFurnitureEnum.RoomObjectID _roomObjectID)
    {
        // Takes a copy of the matches first, so removing them from the stored list does not
        // disturb the loop.
        List<StoredRoomObject> _refund = storedRoomObjectList.FindAll(_o => _o.roomObjectID == _roomObjectID);
        for (int i = 0; i < _refund.Count; i++)
        {
            DestroyRoomObject(_refund[i]);
            storedRoomObjectList.Remove(_refund[i]);
        }
    }
    #endregion

    #region ENUM
    private enum RoomEditorState
    {
        NONE,
        PLACE,
        EDIT
    }
    #endregion
}
