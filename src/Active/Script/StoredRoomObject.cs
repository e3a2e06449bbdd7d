/*
 * Holds one placed room object's saved state (ID as enum and string, facing, grid cell) and a
 * scene-only link to its GameObject and child SpriteRenderer. The position helpers look up the
 * object's RoomObjectSO through RoomEditorManager and turn its per-direction size and offset into
 * a pixel position on a 32-unit grid. Call SetRoomObject before `selected` or GetRoomObjectSprite,
 * because the sprite renderer is cached only there.
 */
using UnityEngine;

[System.Serializable]
public class StoredRoomObject
{
    /// <summary>
    /// Left out of serialization. After loading, call SetRoomObject again to re-link the scene
    /// object.
    /// </summary>
    [System.NonSerialized]
    public GameObject roomObject;
    private SpriteRenderer roomObjectSprite;

    public string roomObjectStr;
    public ChemistFurnitureEnum.RoomObjectID roomObjectID;

    public GlobalEnum.Direction direction;
    public Vector2Int position = new Vector2Int(0, 0);
    Color SELECTED_COLOR = new Color(155f / 255f, 100f / 255f, 145f / 255f, 1f);

    public StoredRoomObject() { }

    public StoredRoomObject(ChemistFurnitureEnum.RoomObjectID _roomObjectID, GlobalEnum.Direction _direction, int _x, int _y)
    {
        this.roomObjectStr = _roomObjectID.ToString();
        this.roomObjectID = _roomObjectID;
        this.direction = _direction;
        this.position = new Vector2Int(_x, _y);
    }

    /// <summary>
    /// Copies the four saved fields from `target` into this instance. This instance keeps its own
    /// roomObject and cached sprite.
    /// </summary>
    public void Clone(StoredRoomObject target)
    {

        roomObjectStr = target.roomObjectStr;
        roomObjectID = target.roomObjectID;
        direction = target.direction;
        position = target.position;
    }

    public void SetRoomObject(GameObject _object)
    {
        roomObject = _object;
        // Caches the first SpriteRenderer on the object or its children. The `selected` setter
        // tints that cached renderer.
        roomObjectSprite = roomObject.GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Example: col=2, row=3, facing Top, offset (0,0), cell (1,2). The size is (2,3) and the pivot
    /// is (32,48). x = 32+32 = 64 and y = -64-64 = -128. Larger row indices go further down, toward
    /// negative y.
    /// </summary>
    public Vector3 GetRoomObjectCursorPos(int _x, int _y)
    {
        RoomObjectSO _roomObject = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(this.roomObjectID);
        float _gridSize = 32f;
        Vector2Int _tempSize = _roomObject.GetObjectSize(this.direction);
        Vector2 _tempOffset = _roomObject.GetObjectOffset(this.direction);
        Vector2 _pivot = new Vector2((_tempSize.x * _gridSize) / 2f, (_tempSize.y * _gridSize) / 2f);
        return new Vector3(_x * _gridSize + _pivot.x + _tempOffset.x, -(_y * _gridSize) - ((_tempSize.y - 1) * _gridSize) + _tempOffset.y);
    }

    public SpriteRenderer GetRoomObjectSprite { get { return roomObjectSprite; } }

	/// <summary>
	/// Uses the same formula as GetRoomObjectCursorPos at cell (0,0), so it gives only the
	/// pivot-and-offset shift inside the object's footprint.
	/// </summary>
	public Vector3 GetRoomObjectPos
	{
		get{
			RoomObjectSO _roomObject = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(this.roomObjectID);
			float _gridSize = 32f;
			Vector2Int _tempSize = _roomObject.GetObjectSize(this.direction);
			Vector2 _tempOffset = _roomObject.GetObjectOffset(this.direction);
			Vector2 _pivot = new Vector2((_tempSize.x * _gridSize) / 2f, (_tempSize.y * _gridSize) / 2f);
			return new Vector3(_pivot.x + _tempOffset.x, -((_tempSize.y - 1) * _gridSize) + _tempOffset.y);
		}
	}

	/// <summary>
	/// Write-only. Setting it swaps the cached sprite's color between the selection tint and
	/// StaticParameter.DEFAULT_COLOR.
	/// </summary>
	public bool selected
    {
        set
        {
            if (value == true) roomObjectSprite.color = SELECTED_COLOR;
            else roomObjectSprite.color = StaticParameter.DEFAULT_COLOR;
        }
    }

    /// <summary>
    /// Each of these three properties runs a fresh RoomEditorManager lookup on every read.
    /// </summary>
    public bool isBedObject { get { return RoomEditorManager.GET_ROOM_OBJECT_BY_ID(this.roomObjectID).GetRoomObjectID == ChemistFurnitureEnum.RoomObjectID.FURNITURE_OBJECT_BED; } }
    public bool isTableObject { get { return RoomEditorManager.GET_ROOM_OBJECT_BY_ID(this.roomObjectID).GetRoomObjectLevel == RoomObjectEnum.RoomObjectLevel.TABLE; } }
    public bool isDeskObject { get { return RoomEditorManager.GET_ROOM_OBJECT_BY_ID(this.roomObjectID).GetRoomObjectLevel == RoomObjectEnum.RoomObjectLevel.DESK; } }
}
