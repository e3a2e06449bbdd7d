/*
 * Keeps a map from room object ID to its asset, built from the asset manager's pool, and moves
 * placed room objects between the room editor and the save object. SaveData and LoadData both
 * return early when no room editor instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class RoomEditorManager
{
    public static void INIT()
    {
        // NONE is mapped to null before the pool is read, so a NONE lookup returns null and any
        // pool asset tagged NONE is skipped. For duplicate IDs the first asset wins.
        roomObjectPool = new Dictionary<ChemistFurnitureEnum.RoomObjectID, RoomObjectSO>();
        roomObjectPool.Add(ChemistFurnitureEnum.RoomObjectID.NONE, null);

        foreach (var obj in AssetsManager.Instance.roomObjectPool)
        {
            if (!roomObjectPool.ContainsKey(obj.GetRoomObjectID))
                roomObjectPool.Add(obj.GetRoomObjectID, obj);
        }
    }

    public static RoomObjectSO GET_ROOM_OBJECT_BY_ID(ChemistFurnitureEnum.RoomObjectID _roomObjectID) { return roomObjectPool[_roomObjectID]; }

    private static Dictionary<ChemistFurnitureEnum.RoomObjectID, RoomObjectSO> roomObjectPool;
    public static EventHandler OnRoomEditorExit;
    public static void ON_ROOM_EDITOR_EXIT()
    {
        if (OnRoomEditorExit != null)
            OnRoomEditorExit(true, EventArgs.Empty);
    }

    public static void SaveData()
    {
        if (RoomEditor.Instance == null)
            return;

        SaveSystemManager.saveObject.roomEditorData = RoomEditor.Instance.storedRoomObjectList;
    }

    public static void LoadData(SaveObject save)
    {
        if (RoomEditor.Instance == null)
            return;

        var tempList = new List<StoredRoomObject>();
        var rooms = save.roomEditorData;
        
        for (int i = 0; i < rooms.Count; i++)
        {
            ChemistFurnitureEnum.RoomObjectID _roomObjectID;
            // Unparseable ID strings become NONE and are dropped. The surviving entries are handed
            // to the editor before the house is refreshed.
            if (!Enum.TryParse(rooms[i].roomObjectStr, out _roomObjectID))
                _roomObjectID = ChemistFurnitureEnum.RoomObjectID.NONE;

            if (_roomObjectID != ChemistFurnitureEnum.RoomObjectID.NONE)
            {
                var roomObject = new StoredRoomObject(_roomObjectID, rooms[i].direction, rooms[i].position.x, rooms[i].position.y);
                tempList.Add(roomObject);
            }
        }

        RoomEditor.Instance.LoadRoomObjects(tempList);
        RegionDataManager.GET_HOUSE_INTERIOR.RefreshPlayerHouse();
    }
}
