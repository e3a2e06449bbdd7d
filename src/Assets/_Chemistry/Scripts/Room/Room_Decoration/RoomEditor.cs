using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomEditor : MonoBehaviour, IControllable
{
    #region VARIABLE
    public static RoomEditor Instance;

    private const float GRID_SIZE = 32f;

    public List<StoredRoomObject> storedRoomObjectList = new List<StoredRoomObject>();

    public EventHandler OnObjectPlace;
    public EventHandler OnObjectRemove;
    public EventHandler OnRoomEditorManagerExit;

    private ControllerActions controller;
    private bool isControllerActive;
    private bool isActive;
    private RoomEditorState state;

    private Vector2Int cursorPosition;
    private StoredRoomObject selectedObject;
    private StoredRoomObject movedObjectOrigin;
    private List<StoredRoomObject> foundObjectList = new List<StoredRoomObject>();
    private int foundIndex;
    #endregion

    #region SERIALIZE FIELD
    [SerializeField] private Transform roomObjectContainer;
    [SerializeField] private Transform cursor;
    [SerializeField] private RoomEditorGrid cursorGrid;
    [SerializeField] private RoomEditorObjectFoundList objectFoundList;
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
        if (!isActive || !isControllerActive || controller == null)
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
        HideEditorTools();
    }

    public void ResetRoomEditor()
    {
        for (int i = 0; i < storedRoomObjectList.Count; i++)
        {
            DestroyRoomObject(storedRoomObjectList[i]);
        }
        storedRoomObjectList.Clear();
        selectedObject = null;
        movedObjectOrigin = null;
        state = RoomEditorState.NONE;
    }

    public void LoadRoomObjects(List<StoredRoomObject> _roomObjectList)
    {
        ResetRoomEditor();
        for (int i = 0; i < _roomObjectList.Count; i++)
        {
            StoredRoomObject _object = _roomObjectList[i];
            if (RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID) == null)
                continue;

            CreateRoomObject(_object);
            storedRoomObjectList.Add(_object);
        }
    }
    #endregion

    #region CONTROLLER
    public void InitController()
    {
        if (controller != null)
            return;

        controller = ControllerManager.GET_CONTROLLER;
        ControllerManager.ASSIGN_CONTROLLER(this);
    }

    public void EnableController()
    {
        isControllerActive = true;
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
        cursorPosition = new Vector2Int(roomSize.x / 2, roomSize.y / 2);
        RefreshCursor();

        if (World.GET_GAME_CAMERA != null)
            World.GET_GAME_CAMERA.SetVCamRoomEditor(cursor);
    }

    public void Remove()
    {
        if (selectedObject != null)
            CancelSelectedObject();

        isActive = false;
        state = RoomEditorState.NONE;
        HideEditorTools();
        RoomEditorManager.ON_ROOM_EDITOR_EXIT();
    }

    public void EditMode()
    {
        state = RoomEditorState.EDIT;
        cursorGrid.active = true;
        RefreshCursor();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.ROOM_EDITOR);
    }

    public void SetSelectedObject(string _roomObjectID)
    {
        ChemistFurnitureEnum.RoomObjectID _id;
        if (!Enum.TryParse(_roomObjectID, out _id) || RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_id) == null)
        {
            ExitToUI();
            return;
        }

        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_id);
        GlobalEnum.Direction _direction = _data.GetRoomObjectDirectionList.Count > 0 ? _data.GetRoomObjectDirectionList[0] : GlobalEnum.Direction.Bottom;

        selectedObject = new StoredRoomObject(_id, _direction, cursorPosition.x, cursorPosition.y);
        movedObjectOrigin = null;
        CreateRoomObject(selectedObject);
        StartPlace();
    }

    private void StartPlace()
    {
        state = RoomEditorState.PLACE;
        cursorGrid.active = true;
        objectFoundList.Hide();
        if (selectedObject.GetRoomObjectSprite != null)
            selectedObject.selected = true;
        RefreshCursor();
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.ROOM_EDITOR);
    }

    private void ExitToUI()
    {
        state = RoomEditorState.NONE;
        HideEditorTools();
        OnRoomEditorManagerExit?.Invoke(this, EventArgs.Empty);
    }

    private void HideEditorTools()
    {
        if (cursorGrid != null)
            cursorGrid.active = false;
        if (objectFoundList != null)
            objectFoundList.Hide();
    }
    #endregion

    #region PLACE
    private void UpdatePlace()
    {
        if (MoveCursor())
        {
            selectedObject.position = cursorPosition;
            RefreshCursor();
        }

        if (controller.SEGITIGA.WasPressed)
        {
            RotateSelectedObject();
        }
        else if (controller.CONFIRM_BUTTON.WasPressed)
        {
            PlaceSelectedObject();
        }
        else if (controller.CANCEL_BUTTON.WasPressed)
        {
            CancelSelectedObject();
            ExitToUI();
        }
    }

    private void RotateSelectedObject()
    {
        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(selectedObject.roomObjectID);
        List<GlobalEnum.Direction> _directions = _data.GetRoomObjectDirectionList;
        if (_directions.Count <= 1)
            return;

        int _index = _directions.IndexOf(selectedObject.direction);
        selectedObject.direction = _directions[(_index + 1) % _directions.Count];
        DestroyRoomObject(selectedObject);
        CreateRoomObject(selectedObject);
        RefreshCursor();
    }

    private void PlaceSelectedObject()
    {
        if (!CanPlace(selectedObject, selectedObject.position))
            return;

        StoredRoomObject _placed = selectedObject;
        bool _isMoved = movedObjectOrigin != null;

        storedRoomObjectList.Add(_placed);
        SetRoomObjectPosition(_placed);
        if (_placed.GetRoomObjectSprite != null)
            _placed.selected = false;

        selectedObject = null;
        movedObjectOrigin = null;

        if (!_isMoved)
            OnObjectPlace?.Invoke(_placed.roomObjectID, EventArgs.Empty);

        ExitToUI();
    }

    private void CancelSelectedObject()
    {
        if (movedObjectOrigin != null)
        {
            selectedObject.direction = movedObjectOrigin.direction;
            selectedObject.position = movedObjectOrigin.position;
            DestroyRoomObject(selectedObject);
            CreateRoomObject(selectedObject);
            storedRoomObjectList.Add(selectedObject);
        }
        else
        {
            DestroyRoomObject(selectedObject);
        }

        selectedObject = null;
        movedObjectOrigin = null;
    }
    #endregion

    #region EDIT
    private void UpdateEdit()
    {
        if (MoveCursor())
        {
            RefreshCursor();
        }

        if (controller.R3_BUTTON.WasPressed && foundObjectList.Count > 1)
        {
            foundIndex = (foundIndex + 1) % foundObjectList.Count;
            objectFoundList.ChangeTarget(foundIndex);
        }
        else if (controller.CONFIRM_BUTTON.WasPressed && foundObjectList.Count > 0)
        {
            MoveObject(foundObjectList[foundIndex]);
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

    private void MoveObject(StoredRoomObject _object)
    {
        storedRoomObjectList.Remove(_object);
        movedObjectOrigin = new StoredRoomObject();
        movedObjectOrigin.Clone(_object);
        selectedObject = _object;
        cursorPosition = _object.position;
        StartPlace();
    }

    private void RemoveObject(StoredRoomObject _object)
    {
        if (_object.isBedObject)
            return;

        storedRoomObjectList.Remove(_object);
        DestroyRoomObject(_object);
        OnObjectRemove?.Invoke(_object.roomObjectID, EventArgs.Empty);
        RefreshCursor();
    }
    #endregion

    #region CURSOR AND GRID
    private bool MoveCursor()
    {
        Vector2Int _move = Vector2Int.zero;
        if (controller.Left.WasPressed) _move.x -= 1;
        if (controller.Right.WasPressed) _move.x += 1;
        if (controller.Up.WasPressed) _move.y -= 1;
        if (controller.Down.WasPressed) _move.y += 1;

        if (_move == Vector2Int.zero)
            return false;

        Vector2Int _size = selectedObject != null ? GetObjectSize(selectedObject) : Vector2Int.one;
        cursorPosition.x = Mathf.Clamp(cursorPosition.x + _move.x, 0, Mathf.Max(0, roomSize.x - _size.x));
        cursorPosition.y = Mathf.Clamp(cursorPosition.y + _move.y, 0, Mathf.Max(0, roomSize.y - _size.y));
        return true;
    }

    private void RefreshCursor()
    {
        if (cursor != null)
            cursor.localPosition = new Vector3(cursorPosition.x * GRID_SIZE + GRID_SIZE / 2f, -(cursorPosition.y * GRID_SIZE) - GRID_SIZE / 2f, 0);

        if (state == RoomEditorState.PLACE && selectedObject != null)
        {
            SetRoomObjectPosition(selectedObject);
            cursorGrid.enable = CanPlace(selectedObject, selectedObject.position);
        }
        else if (state == RoomEditorState.EDIT)
        {
            foundObjectList.Clear();
            foundIndex = 0;
            for (int i = 0; i < storedRoomObjectList.Count; i++)
            {
                if (IsOccupying(storedRoomObjectList[i], cursorPosition))
                    foundObjectList.Add(storedRoomObjectList[i]);
            }

            cursorGrid.enable = foundObjectList.Count > 0;
            if (foundObjectList.Count > 0)
            {
                List<string> _names = new List<string>();
                for (int i = 0; i < foundObjectList.Count; i++)
                {
                    _names.Add(RoomEditorManager.GET_ROOM_OBJECT_BY_ID(foundObjectList[i].roomObjectID).GetRoomObjectName);
                }
                objectFoundList.Set(_names, cursor != null ? cursor.localPosition : Vector3.zero);
                objectFoundList.ChangeTarget(foundIndex);
            }
            else
            {
                objectFoundList.Hide();
            }
        }
    }

    private Vector2Int GetObjectSize(StoredRoomObject _object)
    {
        Vector2Int _size = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID).GetObjectSize(_object.direction);
        return new Vector2Int(Mathf.Max(1, _size.x), Mathf.Max(1, _size.y));
    }

    private bool IsOccupying(StoredRoomObject _object, Vector2Int _cell)
    {
        Vector2Int _size = GetObjectSize(_object);
        return _cell.x >= _object.position.x && _cell.x < _object.position.x + _size.x
            && _cell.y >= _object.position.y && _cell.y < _object.position.y + _size.y;
    }

    private bool CanPlace(StoredRoomObject _object, Vector2Int _position)
    {
        Vector2Int _size = GetObjectSize(_object);
        if (_position.x < 0 || _position.y < 0 || _position.x + _size.x > roomSize.x || _position.y + _size.y > roomSize.y)
            return false;

        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID);
        for (int i = 0; i < storedRoomObjectList.Count; i++)
        {
            StoredRoomObject _other = storedRoomObjectList[i];
            if (_other == _object)
                continue;

            if (_data.GetRoomObjectLevel == RoomObjectEnum.RoomObjectLevel.DESK && _other.isTableObject)
                continue;
            if (_object.isTableObject && _other.isDeskObject)
                continue;

            Vector2Int _otherSize = GetObjectSize(_other);
            bool _overlap = _position.x < _other.position.x + _otherSize.x && _other.position.x < _position.x + _size.x
                && _position.y < _other.position.y + _otherSize.y && _other.position.y < _position.y + _size.y;
            if (_overlap)
                return false;
        }
        return true;
    }
    #endregion

    #region ROOM OBJECT
    private void CreateRoomObject(StoredRoomObject _object)
    {
        RoomObjectSO _data = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_object.roomObjectID);
        GameObject _prefab = _data.GetObjectPrefab(_object.direction);
        GameObject _instance = _prefab != null ? Instantiate(_prefab, roomObjectContainer) : new GameObject(_object.roomObjectStr);
        if (_prefab == null)
            _instance.transform.SetParent(roomObjectContainer, false);

        _instance.name = _object.roomObjectStr;
        _object.SetRoomObject(_instance);
        SetRoomObjectPosition(_object);
    }

    private void SetRoomObjectPosition(StoredRoomObject _object)
    {
        if (_object.roomObject == null)
            return;

        _object.roomObject.transform.localPosition = _object.GetRoomObjectCursorPos(_object.position.x, _object.position.y);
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
