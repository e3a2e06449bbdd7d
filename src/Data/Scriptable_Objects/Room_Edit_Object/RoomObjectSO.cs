/*
 * Defines one furniture piece: string ID and level with enum accessors, footprint in col/row,
 * gold/wood/stone cost, and one RoomObjectRotation per supported direction. StoredRoomObject's
 * position math reads its size and offset queries. The sprite queries read SpriteRenderers from
 * the prefab of the chosen direction. Refresh copies the first direction's grid size into col/row,
 * so the list's first entry acts as the base orientation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "Room Object", menuName = "Chemist/Room Object/Room Object SO")]
public class RoomObjectSO : ScriptableObject
{
    [HideInInspector]
    public string roomObjectID;
    public ChemistFurnitureEnum.RoomObjectID GetRoomObjectID
    {
        get
        {
            ChemistFurnitureEnum.RoomObjectID _id;
            // An empty or unmatched string gives NONE.
            if (!Enum.TryParse<ChemistFurnitureEnum.RoomObjectID>(roomObjectID, out _id))
            {
                return ChemistFurnitureEnum.RoomObjectID.NONE;
            }
            return _id;
        }
        set { roomObjectID = value.ToString(); }
    }

    [HideInInspector]
    public string roomObjectLevel;
    public RoomObjectEnum.RoomObjectLevel GetRoomObjectLevel
    {
        get
        {
            RoomObjectEnum.RoomObjectLevel _id;
            // An empty or unmatched string falls back to NORMAL.
            if (!Enum.TryParse<RoomObjectEnum.RoomObjectLevel>(roomObjectLevel, out _id))
            {
                return RoomObjectEnum.RoomObjectLevel.NORMAL;
            }
            return _id;
        }
        set { roomObjectLevel = value.ToString(); }
    }

    [TextArea]
    public string roomObjectName;
    public int col;
    public int row;
    public int gold;
    public int wood;
    public int stone;
    public List<RoomObjectRotation> roomObjectDirList;

    /// <summary>
    /// Parses the same roomObjectID string as an item ID, so it returns something other than EMPTY
    /// only when the furniture ID name also exists in ItemEnum.ItemID.
    /// </summary>
    public ItemEnum.ItemID GetItemID
    {
        get
        {
            ItemEnum.ItemID _itemID;
            if (!Enum.TryParse<ItemEnum.ItemID>(roomObjectID, out _itemID))
            {
                return ItemEnum.ItemID.EMPTY;
            }
            return _itemID;
        }
    }

	/// <summary>
	/// Refresh grid size untuk di edit di editor.
	/// </summary>
	public void Refresh()
	{
		// Throws if roomObjectDirList is empty.
		col = roomObjectDirList [0].gridWidth;
        row = roomObjectDirList[0].gridHeight;
	}

    /// <summary>
    /// Mengambil ukuran object dalam bentuk Vector2Int.
    /// </summary>
    /// <param name="_direction">The direction of the thing.</param>
    /// <returns></returns>
    public Vector2Int GetObjectSize(GlobalEnum.Direction _direction)
    {
        Vector2Int _temp = new Vector2Int();

        // With col=2 and row=3, Top and Bottom give (2,3) and Left and Right give (3,2). Any other
        // direction, such as None, leaves (0,0).
        switch (_direction)
        {
            case GlobalEnum.Direction.Top: case GlobalEnum.Direction.Bottom:
                _temp.x = col;
                _temp.y = row;
                break;
            case GlobalEnum.Direction.Right: case GlobalEnum.Direction.Left:
                _temp.x = row;
                _temp.y = col;
                break;
        }
        return _temp;
    }

    /// <summary>
    /// Mengambil offset object dalam bentuk Vector2.
    /// </summary>
    /// <param name="_direction">The direction of the thing.</param>
    /// <returns></returns>
    public Vector2 GetObjectOffset(GlobalEnum.Direction _direction)
    {
        Vector2 _temp = new Vector2();

        // RoomObjectRotation is a struct, so when no entry matches, Find returns a default value.
        // The offset is then silently (0,0).
        RoomObjectRotation temp = roomObjectDirList.Find(x => x.GetDirection == _direction);

        _temp.x = temp.xOffset;
        _temp.y = temp.yOffset;
        return _temp;
    }

    public RoomObjectRotation GetDirectionRoomObj(GlobalEnum.Direction _direction)
    {
        return roomObjectDirList.Find(x => x.GetDirection == _direction);
    }

    /// <summary>
    /// Mengambil prefab object.
    /// </summary>
    /// <param name="_direction">The direction of the thing.</param>
    /// <returns></returns>
    public GameObject GetObjectPrefab(GlobalEnum.Direction _direction)
    {
        // With no matching direction, Find returns the default struct, and the prefab read from it
        // is null.
        return roomObjectDirList.Find(x => x.GetDirection == _direction).roomObjectPrefab;
    }

    public Sprite GetRoomObjectSprite(GlobalEnum.Direction _direction = GlobalEnum.Direction.None)
    {
        RoomObjectRotation temp;
        // Without a direction, the first list entry is used.
        if (_direction != GlobalEnum.Direction.None)
        {
            temp = roomObjectDirList.Find(x => x.GetDirection == _direction);
        }
        else
        {
            temp = roomObjectDirList[0];
        }
        return temp.roomObjectPrefab.GetComponentInChildren<SpriteRenderer>().sprite;
    }

    public List<RoomObjectSpriteTracker> GetRoomObjectSpriteList(GlobalEnum.Direction _direction)
    {
        RoomObjectSpriteTracker tempSpritePos;
        List<RoomObjectSpriteTracker> tempList = new List<RoomObjectSpriteTracker>();
        // Returns every SpriteRenderer in the direction's prefab, with each one's local position,
        // in hierarchy order.
        foreach (SpriteRenderer spriteRenderer in roomObjectDirList.Find(x => x.GetDirection == _direction).roomObjectPrefab.GetComponentsInChildren<SpriteRenderer>())
        {
            tempSpritePos = new RoomObjectSpriteTracker(spriteRenderer.sprite, spriteRenderer.transform.localPosition);
            tempList.Add(tempSpritePos);
        }

        return tempList;
    }

    public List<GlobalEnum.Direction> GetRoomObjectDirectionList
    {
        get {
            List<GlobalEnum.Direction> _tempList = new List<GlobalEnum.Direction>();
            for (int i = 0; i < roomObjectDirList.Count; i++)
            {
                _tempList.Add(roomObjectDirList[i].GetDirection);
            }

            return _tempList; }
    }

    /// <summary>
    /// Builds the localization key from the raw ID string, for example "Furniture/&lt;id&gt;_NAME".
    /// </summary>
    public string GetRoomObjectName { get { return FungsiJagat.GetLocalizeText("Furniture/" + this.roomObjectID + "_NAME"); } }
    public string GetRoomObjectDetail { get { return FungsiJagat.GetLocalizeText("Furniture/" + this.roomObjectID + "_DETAIL"); } }

    /// <summary>
    /// Matches on a substring of the raw ID string, not on the parsed enum.
    /// </summary>
    public bool isLightObject { get { return roomObjectID.Contains("FURNITURE_LIGHT"); } }
}

/// <summary>
/// Because this is a struct, Find hands back copies. Changing a returned value does not change the
/// entry in roomObjectDirList.
/// </summary>
[System.Serializable]
public struct RoomObjectRotation
{
    [HideInInspector]
	public string direction;
	public int gridWidth;
	public int gridHeight;
	public float xOffset;
	public float yOffset;
	public GameObject roomObjectPrefab;

	/// <summary>
	/// Utility buat ngambil Direction tapi baca dari enum.
	/// </summary>
	public GlobalEnum.Direction GetDirection {
		get { 
			GlobalEnum.Direction temp;
			// An unmatched direction string gives None, so only queries for None can find such an
			// entry.
			if (!Enum.TryParse<GlobalEnum.Direction>(direction, out temp))
			{
				return GlobalEnum.Direction.None;
			}
			return temp;
		}
		set { direction = value.ToString(); }
	}

    public Sprite GetRoomObjectSprite { get { return roomObjectPrefab.GetComponentInChildren<SpriteRenderer>().sprite; } }
}
