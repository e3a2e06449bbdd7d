/*
 * Tracks where the player is on a large 2D map and updates the game to match. REGISTER_MAP_CHUNK
 * places each map chunk in a 100 by 100 grid of 512-unit cells. CHUNK_TEST keeps the 3 by 3 block
 * of chunks around the player active. REFRESH_FIELD_ID tests the player's position against the
 * registered building interiors to choose between indoor mode and outdoor mode; it switches the
 * camera, audio snapshot, companion dog, HUD, chunks and map region to match, then records the new
 * field. SET_NEW_REGION fires NewRegionTriggered and changes the background music when the region
 * really changes. Scene objects must register themselves, and SET and INIT must run, before these
 * lookups are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class RegionDataManager
{
    /// <summary>
    /// Receives the new region and whether the change came through a portal.
    /// </summary>
    public static event Action<GlobalEnum.MapRegion, bool> NewRegionTriggered;
    /// <summary>
    /// World positions are shifted by these offsets and divided by CHUNK_SIZE to get grid cells.
    /// For example, x = -5536 + 1100 gives 1100 / 512 = 2.15, which is column 2 when floored.
    /// </summary>
    private const float MAP_OFFSET_X = 5536F;
    private const float MAP_OFFSET_Y = 7840F;
    private const float CHUNK_SIZE = 512;
    private const int COL = 100;
    private const int ROW = 100;


    private static List<RegionData> regionDataPool;

    private static List<BuildingDoor> doorDataPool;

    private static RegionDict regions;

    private static GlobalEnum.MapRegion selectedMapRegion;
    private static RegionData selectedDataRegion;
    private static RegionData lastDataRegion;

    private static GlobalEnum.FieldID currentFieldID;
    /// <summary>
    /// Indexed as [column, row]. A null cell means no chunk is registered there.
    /// </summary>
    private static MapChunk[,] mapChunkAr = new MapChunk[COL, ROW];
    /// <summary>
    /// Maps each interior field to the door used to reach it. Upper and basement floors share the
    /// ground-floor door, so GetDoorFromField returns one door for the whole building.
    /// </summary>
    private static Dictionary<GlobalEnum.FieldID, GlobalEnum.DoorID> IndoorFieldID = new Dictionary<GlobalEnum.FieldID, GlobalEnum.DoorID>
    {
        {GlobalEnum.FieldID.MC_HOUSE, GlobalEnum.DoorID.MC_HOUSE },

        {GlobalEnum.FieldID.TAVERN_1F, GlobalEnum.DoorID.TAVERN_1F },
        {GlobalEnum.FieldID.TAVERN_2F, GlobalEnum.DoorID.TAVERN_1F },

        {GlobalEnum.FieldID.BATHHOUSE, GlobalEnum.DoorID.BATHHOUSE },
        {GlobalEnum.FieldID.BATHHOUSE_F, GlobalEnum.DoorID.BATHHOUSE },
        {GlobalEnum.FieldID.BATHHOUSE_M, GlobalEnum.DoorID.BATHHOUSE },

        {GlobalEnum.FieldID.BLACKSMITH, GlobalEnum.DoorID.BLACKSMITH },

        {GlobalEnum.FieldID.CARPENTER, GlobalEnum.DoorID.CARPENTER },
        {GlobalEnum.FieldID.CARPENTER_2F, GlobalEnum.DoorID.CARPENTER },

        {GlobalEnum.FieldID.CHURCH, GlobalEnum.DoorID.CHURCH },

        {GlobalEnum.FieldID.HOUSE01, GlobalEnum.DoorID.HOUSE01 },
        {GlobalEnum.FieldID.HOUSE02, GlobalEnum.DoorID.HOUSE02 },
        {GlobalEnum.FieldID.HOUSE03, GlobalEnum.DoorID.HOUSE03 },
        {GlobalEnum.FieldID.HOUSE04, GlobalEnum.DoorID.HOUSE04 },
        {GlobalEnum.FieldID.HOUSE05, GlobalEnum.DoorID.HOUSE05 },
        {GlobalEnum.FieldID.HOUSE06, GlobalEnum.DoorID.HOUSE06 },

        {GlobalEnum.FieldID.HOUSE07, GlobalEnum.DoorID.HOUSE07 },
        {GlobalEnum.FieldID.HOUSE07_2F, GlobalEnum.DoorID.HOUSE07 },

        {GlobalEnum.FieldID.HOUSE08, GlobalEnum.DoorID.HOUSE08 },
        {GlobalEnum.FieldID.HOUSE09, GlobalEnum.DoorID.HOUSE09 },

        {GlobalEnum.FieldID.HOUSE10, GlobalEnum.DoorID.HOUSE10 },

        {GlobalEnum.FieldID.HOUSE11, GlobalEnum.DoorID.HOUSE11 },

        {GlobalEnum.FieldID.FISH_SHOP_1F, GlobalEnum.DoorID.FISH_SHOP_1F },
        {GlobalEnum.FieldID.FISH_SHOP_2F, GlobalEnum.DoorID.FISH_SHOP_1F },

        {GlobalEnum.FieldID.TEST_BATTLE, GlobalEnum.DoorID.NONE },
        {GlobalEnum.FieldID.TEST_CAMP, GlobalEnum.DoorID.TEST_CAMP },

        {GlobalEnum.FieldID.RANCH_1F, GlobalEnum.DoorID.RANCH_1F },
        {GlobalEnum.FieldID.RANCH_2F, GlobalEnum.DoorID.RANCH_1F },

        {GlobalEnum.FieldID.CLINIC, GlobalEnum.DoorID.CLINIC },

        {GlobalEnum.FieldID.TOWN_HALL_1F, GlobalEnum.DoorID.TOWN_HALL_1F },
        {GlobalEnum.FieldID.TOWN_HALL_2F, GlobalEnum.DoorID.TOWN_HALL_1F },

        {GlobalEnum.FieldID.TENT, GlobalEnum.DoorID.TENT },

        {GlobalEnum.FieldID.POLICE_STATION, GlobalEnum.DoorID.POLICE_STATION },
        {GlobalEnum.FieldID.TAILORSHOP, GlobalEnum.DoorID.TAILORSHOP },
        {GlobalEnum.FieldID.MONASTERY, GlobalEnum.DoorID.MONASTERY },
        {GlobalEnum.FieldID.TAVERN_1B, GlobalEnum.DoorID.TAVERN_1F },
        {GlobalEnum.FieldID.RANGER, GlobalEnum.DoorID.RANGER },

        {GlobalEnum.FieldID.MATHEO, GlobalEnum.DoorID.MATHEO },
        {GlobalEnum.FieldID.MED_ASSO, GlobalEnum.DoorID.MED_ASSO },

        {GlobalEnum.FieldID.DESERT_INTERIOR, GlobalEnum.DoorID.DESERT_INTERIOR },
        {GlobalEnum.FieldID.SNOW_INTERIOR, GlobalEnum.DoorID.SNOW_INTERIOR },
    };

    /// <summary>
    /// Only the first interior registered for a field is kept, and this dictionary's enumeration
    /// order decides which interior wins when two rectangles overlap.
    /// </summary>
    private static Dictionary<GlobalEnum.FieldID, BuildingInteriorProps> buildingInteriorDict = new Dictionary<GlobalEnum.FieldID, BuildingInteriorProps>();
    private static Dictionary<GlobalEnum.FieldID, InteriorLocator> interiorLocatorDict = new Dictionary<GlobalEnum.FieldID, InteriorLocator>();
    /// <summary>
    /// A later registration for the same portal overwrites the earlier one.
    /// </summary>
    private static Dictionary<GlobalEnum.PortalID, Vector3> portalDogieDestDict = new Dictionary<GlobalEnum.PortalID, Vector3>();
    private static List<FieldArea> fieldAreaList = new List<FieldArea>();
    /// <summary>
    /// The centre of the active 3 by 3 chunk block. A value of -1 means no block is active, so the
    /// next CHUNK_TEST always counts as a move.
    /// </summary>
    private static int CURRENT_MAP_CHUNK_COL = 0;
    private static int CURRENT_MAP_CHUNK_ROW = 0;
    /// <summary>
    /// Counts down the unforced CHUNK_TEST calls so that the chunk check runs only once every
    /// StaticParameter.FRAME_DELAY calls.
    /// </summary>
    private static int REGION_CHECK_FRAME_DELAY = 5;
    private static DogWaitingPointSO dogWaitingPositionSettings;

    private static MCHouseProps houseInteriorProps;

    public static void INIT()
    {
        // REFRESH_FIELD_ID reads these waiting points on its outdoor path, so this must run first.
        dogWaitingPositionSettings = Resources.Load<DogWaitingPointSO>("Settings/DOG_WAITING_POINT");
    }

    public static void SET(RegionDataPool _temp)
    {
        // Region lookups such as GetFieldID, GET_REGION_FIELD_DATA and Set_Region_Data iterate
        // this pool and need it set first.
        regionDataPool = _temp.regionDataPool;
        regions = _temp.regions;
    }

    public static void REGISTER(GlobalEnum.PortalID _portalID, Vector3 _pos)
    {
        portalDogieDestDict[_portalID] = _pos;
    }

    public static void REGISTER(GlobalEnum.FieldID _fieldID, InteriorLocator _temp)
    {
        if (!interiorLocatorDict.ContainsKey(_fieldID))
        {
            interiorLocatorDict.Add(_fieldID, _temp);
        }
    }

    public static void REGISTER(GlobalEnum.FieldID _fieldID, BuildingInteriorProps _interior)
    {
        if (!buildingInteriorDict.ContainsKey(_fieldID))
        {
            buildingInteriorDict.Add(_fieldID, _interior);
        }

        // This assignment sits outside the duplicate check, so a repeated MC_HOUSE registration
        // replaces houseInteriorProps while the dictionary keeps the first entry. The cast throws
        // if the props are not MCHouseProps.
        if (_fieldID == GlobalEnum.FieldID.MC_HOUSE)
        {
            houseInteriorProps = (MCHouseProps)_interior;
        }
    }

    public static void REGISTER_MAP_CHUNK(MapChunk _mapChunk)
    {
        // Floors the offset position to a cell. A chunk whose cell falls outside 0 to 99 throws
        // IndexOutOfRangeException. Each chunk starts inactive until CHUNK_TEST turns it on.
        int _col = Mathf.FloorToInt((_mapChunk.position.x + MAP_OFFSET_X) / CHUNK_SIZE);
        int _row = Mathf.FloorToInt((_mapChunk.position.y + MAP_OFFSET_Y) / CHUNK_SIZE);

        mapChunkAr[_col, _row] = _mapChunk;
        _mapChunk.active = false;
    }

    public static void REGISTER_FIELD_AREA_REGION(FieldArea _fieldArea)
    {
        if (fieldAreaList == null) { fieldAreaList = new List<FieldArea>(); }

        fieldAreaList.Add(_fieldArea);
    }

    //doorList
    public static void REGISTER_DOOR(BuildingDoor door)
    {
        if (doorDataPool == null) { doorDataPool = new List<BuildingDoor>(); }
        doorDataPool.Add(door);
    }

    public static RegionData SelectedDataRegion
    {
        get
        {
            return selectedDataRegion;
        }
    }

    public static RegionData LastDataRegion
    {
        get
        {
            return lastDataRegion;
        }
    }

    public static GlobalEnum.MapRegion SelectedMapRegion
    {
        get
        {
            return selectedMapRegion;
        }
        set
        {
            selectedMapRegion = value;
        }
    }

    public static bool IsIndoor(GlobalEnum.FieldID id)
    {
        return IndoorFieldID.ContainsKey(id);
    }

    public static BuildingDoor GetDoorFromField(GlobalEnum.FieldID id)
    {
        if (!IsIndoor(id))
        {
            return null;
        }

        // The door pool is created by the first REGISTER_DOOR call. Find returns null when no
        // registered door has the mapped ID.
        return doorDataPool.Find(x => x.GetDoorID == IndoorFieldID[id]);
    }

    public static Vector3 GET_PORTAL_DOGIE_DEST(GlobalEnum.PortalID _portalID)
    {
        // The dictionary indexer throws KeyNotFoundException for a portal that was never
        // registered.
        return portalDogieDestDict[_portalID];
    }

    public static List<RegionData> GET_REGIONS_DATA()
    {
        return regionDataPool;
    }

    public static GlobalEnum.FieldID GetFieldID(MonsterEnum.MonsterID id)
    {
        // Returned when no field in any region lists the monster among its per-day spawns.
        GlobalEnum.FieldID _result = GlobalEnum.FieldID.GENERAL_FIELD_1;

        // Returns the first field found whose spawn points list the monster, scanning regions in
        // pool order.
        for (int i = 0; i < regionDataPool.Count; i++)
        {
            foreach (KeyValuePair<string, RegionField> r in regionDataPool[i].regionSpawnPointDict)
            {
                for (int j = 0; j < r.Value.baseSpawnPointDatas.Length; j++)
                {
                    if (r.Value.baseSpawnPointDatas[j].SpawnPerDay_Monsters.Contains(id))
                    {
                        return r.Value.fieldID;
                    }
                }
            }
        }
        return _result;
    }

    public static RegionField GET_REGION_FIELD_DATA(GlobalEnum.FieldID fieldID)
    {
        foreach (RegionData data in regionDataPool)
        {
            foreach (KeyValuePair<string, RegionField> dataRegionField in data.regionSpawnPointDict)
            {
                if (fieldID == dataRegionField.Value.fieldID)
                {
                    return dataRegionField.Value;
                }
            }
        }

        return null;
    }

    
    public static void SET_NEW_REGION(GlobalEnum.MapRegion nextMapRegion, bool isSameBgm = false, bool isFromPortal = false)
    {
        // Ignoring NONE and the current region means the event and the music only fire on a real
        // change.
        if (nextMapRegion == GlobalEnum.MapRegion.NONE ||
            selectedMapRegion == nextMapRegion)
        {
            return;
        }

        // The previous region data is kept before Set_Region_Data overwrites the selection.
        lastDataRegion = selectedDataRegion;
        selectedMapRegion = nextMapRegion;

        //Update Data Region
        Set_Region_Data(selectedMapRegion);
        if (NewRegionTriggered != null)
        {
            NewRegionTriggered(selectedMapRegion, isFromPortal);
        }

        // Music is left alone while the ending is active. The third argument is 2 for CITY and 1
        // for every other region.
        if (!ChemistEventManager.IS_ENDING)
        {
            Chemist_BGM.PLAY_MAIN_BGM(selectedMapRegion, -1, selectedMapRegion == GlobalEnum.MapRegion.CITY ? 2 : 1, isSameBgm);
        }
    }

    public static Vector3 GetPosition_RegionField(GlobalEnum.FieldID fieldID, GlobalEnum.SpawnPointType spawnPointType, int indexPosition)
    {
        // Only the selected region is searched. Vector3.zero is returned both when nothing matches
        // and when no region is selected.
        if (selectedDataRegion == null)
        {
            return Vector3.zero;
        }
        foreach (KeyValuePair<string, RegionField> dataRegionField in selectedDataRegion.regionSpawnPointDict)
        {
            if (dataRegionField.Value.fieldID == fieldID)
            {
                for (int i = 0; i < dataRegionField.Value.baseSpawnPointDatas.Length; i++)
                {
                    if (dataRegionField.Value.baseSpawnPointDatas[i].spawnPointType == spawnPointType)
                    {
                        return dataRegionField.Value.baseSpawnPointDatas[i].GetPositionAt(indexPosition);
                    }
                }
            }
        }

        return Vector3.zero;
    }

    public static void Set_Region_Data(RegionData data)
    {
        selectedDataRegion = data;
    }

    /// <summary>
    /// If no region matches, an error is logged and the previous selection stays, even though
    /// SET_NEW_REGION has already updated selectedMapRegion.
    /// </summary>
    public static void Set_Region_Data(GlobalEnum.MapRegion key)
    {
        List<RegionData> regionDataPool = GET_REGIONS_DATA();
        foreach (RegionData data in regionDataPool)
        {
            if (data.mapRegion == key)
            {
                selectedDataRegion = data;
                return;
            }
        }

        Debug.LogError("Map Region id = " + key + " not found");
    }

    /// <summary>
    /// Picks the first interior whose rectangle strictly contains the position. The bounds are
    /// open, so a point exactly on an edge counts as outside.
    /// </summary>
    public static void REFRESH_FIELD_ID(Vector3 _position)
    {
        GlobalEnum.FieldID _fieldID = GlobalEnum.FieldID.MAP_CITY;
        BuildingInteriorProps _interior = null;
        DimensionDummy _dimension = null;
        bool _boolTempLock = true;

        // Every interior is visited so that each one except the first match is deactivated,
        // including later ones that also contain the point.
        foreach (KeyValuePair<GlobalEnum.FieldID, BuildingInteriorProps> _kvp in buildingInteriorDict)
        {
            _interior = _kvp.Value;
            _dimension = _interior.GetDimension;

            // The rectangle is centred on the dimension's x and y. For example, x = 100 and w = 40
            // give left 80 and right 120.
            float _bLeft = _dimension.x - _dimension.w / 2f;
            float _bRight = _dimension.x + _dimension.w / 2f;
            float _bTop = _dimension.y + _dimension.h / 2f;
            float _bBottom = _dimension.y - _dimension.h / 2f;


            if ((_position.x < _bRight && _position.x > _bLeft && _position.y < _bTop && _position.y > _bBottom) && _boolTempLock)
            {
                _fieldID = _kvp.Key;
                _interior.active = true;
                _boolTempLock = false;
            }
            else
            {
                _interior.active = false;
            }
        }

        // When no interior matches, the field stays MAP_CITY and the outdoor branch runs. A
        // registered interior that uses one of these three outdoor IDs also takes the outdoor
        // branch.
        if (_fieldID != GlobalEnum.FieldID.MAP_CITY &&
            _fieldID != GlobalEnum.FieldID.GENERAL_FIELD_1 &&
            _fieldID != GlobalEnum.FieldID.SNOW_FIELD_1 &&
            _fieldID != GlobalEnum.FieldID.DESERT_FIELD_1)
        {
            //masuk interior
            RESET_CHUNK();

            World.GET_GAME_CAMERA.SetVCamIndoor(_fieldID);
            Chemist_Snapshot.PlayIndoor();
            DogieManager.Instance.HIDE_DOGIE(default);

            UIManager.GAME_HUD.RestrictWeapon(true);
            UIManager.GAME_HUD.GetMiniMap.isIndoor = true;
        }
        else
        {
            //masuk map city
            GlobalEnum.MapRegion _temp = GlobalEnum.MapRegion.CITY;
            Chemist_Snapshot.StopIndoor();

            World.GET_GAME_CAMERA.SetVCamOutdoor();
            ChemistInteractibleManager.RESET_DOOR();

            DogieManager _dogieManager = DogieManager.Instance;
            Vector3 _posDog = _position;
            // currentFieldID still holds the field being left at this point, because it is updated
            // only at the end. The dog reappears only when the waiting-point settings have an
            // entry for that field, and it starts at the player's position before the waiting
            // point may replace it.
            if (dogWaitingPositionSettings.HasKey(currentFieldID))
            {
                if (currentFieldID != GlobalEnum.FieldID.MAP_CITY &&
                currentFieldID != GlobalEnum.FieldID.GENERAL_FIELD_1 ||
                currentFieldID != GlobalEnum.FieldID.SNOW_FIELD_1 &&
                currentFieldID != GlobalEnum.FieldID.DESERT_FIELD_1)
                {
                    _posDog = dogWaitingPositionSettings.GetPosition(currentFieldID);
                }
                _dogieManager.SHOW_DOGIE(_posDog);
            }

            // Forced, so the throttle is skipped and the whole block around the player is
            // activated immediately.
            CHUNK_TEST(_position, true);

            // The first field area that contains the position decides the region, and CITY is used
            // if none does.
            for (int i = 0; i < fieldAreaList.Count; i++)
            {
                if (fieldAreaList[i].InFieldArea(_position))
                {
                    _temp = fieldAreaList[i].mapRegion;
                    break;
                }
            }
            SET_NEW_REGION(_temp);
            UIManager.GAME_HUD.RestrictWeapon(selectedMapRegion == GlobalEnum.MapRegion.CITY ? true : false);
            UIManager.GAME_HUD.GetMiniMap.isIndoor = false;
        }
        // Updated last so that the dog logic above can read the previous field.
        currentFieldID = _fieldID;
    }

    public static void REFRESH_FIELD_ID(Vector3 _position, bool _showDog)
    {
        REFRESH_FIELD_ID(_position);

        // Hiding runs after the refresh, so it also overrides the SHOW_DOGIE call made on the
        // outdoor path.
        if (!_showDog)
        {
            DogieManager.Instance.HIDE_DOGIE(default);
        }
    }

    public static void REFRESH_ACTIVE_FIELD_LIGHT()
    {
        // Any field other than MAP_CITY takes the interior lookup, which does nothing when no
        // interior is registered for that field.
        if (currentFieldID != GlobalEnum.FieldID.MAP_CITY)
        {
            if (buildingInteriorDict.TryGetValue(currentFieldID, out BuildingInteriorProps _interior))
            {
                _interior.RefreshLight();
            }
        }
        else //MAP_CITY
        {
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    int _col = CURRENT_MAP_CHUNK_COL + i;
                    int _row = CURRENT_MAP_CHUNK_ROW + j;

                    // Cells at the grid border are skipped, and the rest of the 3 by 3 block is
                    // still refreshed.
                    if (_col < 0 || _col >= COL || _row < 0 || _row >= ROW)
                    {
                        continue;
                    }
                    if (mapChunkAr[_col, _row] != null)
                    {
                        mapChunkAr[_col, _row].RefreshLight();
                    }
                }
            }
        }
    }

    public static void RESET_CHUNK()
    {
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                int _col = CURRENT_MAP_CHUNK_COL + i;
                int _row = CURRENT_MAP_CHUNK_ROW + j;

                if (_col < 0 || _col >= COL || _row < 0 || _row >= ROW)
                {
                    continue;
                }

                if (mapChunkAr[_col, _row] != null)
                {
                    mapChunkAr[_col, _row].active = false;
                }

            }
        }

        // A centre of -1 cannot match a real cell, so the next CHUNK_TEST treats any position as a
        // move.
        CURRENT_MAP_CHUNK_COL = -1;
        CURRENT_MAP_CHUNK_ROW = -1;
    }

    private static void SetMapChunk(List<Vector2> _list, bool _state)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            // The coordinates are whole numbers stored as floats. Callers only pass cells already
            // checked to be inside the grid.
            int _col = (int)_list[i].x;
            int _row = (int)_list[i].y;

            if (mapChunkAr[_col, _row] != null)
            {
                mapChunkAr[_col, _row].active = _state;
            }
        }
    }

    private static void DeactivateChunk(List<Vector2> _list)
    {

    }

    private static void REFRESH_CHUNK()
    {
        RESET_CHUNK();

        for (int i = -1; i >= 1; i++)
        {
            for (int j = -1; j >= 1; j++)
            {
                if (i + CURRENT_MAP_CHUNK_COL >= 0 &&
                    i + CURRENT_MAP_CHUNK_COL <= 9 &&
                    j + CURRENT_MAP_CHUNK_ROW >= 0 &&
                    j + CURRENT_MAP_CHUNK_ROW <= 9 &&
                    mapChunkAr[i, j] != null)
                {
                    mapChunkAr[i, j].active = true;
                }
            }
        }
    }

    public static void REFRESH_CHUNK(Vector3 _position)
    {
    }

    public static void CHUNK_TEST(Vector3 _position, bool _force = false)
    {
        // Unforced calls return early until the countdown reaches zero. A forced call sets the
        // centre to -1 so that the whole new block is activated.
        if (!_force)
        {
            REGION_CHECK_FRAME_DELAY--;
            if (REGION_CHECK_FRAME_DELAY > 0) { return; }
        }
        else
        {
            CURRENT_MAP_CHUNK_COL = -1;
            CURRENT_MAP_CHUNK_ROW = -1;
        }

        REGION_CHECK_FRAME_DELAY = StaticParameter.FRAME_DELAY;

        // Rounds to the nearest cell. For example, an offset x of 5500 gives 5500 / 512 = 10.74,
        // which is column 11.
        int _newCol = Mathf.RoundToInt((_position.x + MAP_OFFSET_X) / CHUNK_SIZE);
        int _newRow = Mathf.RoundToInt((_position.y + MAP_OFFSET_Y) / CHUNK_SIZE);

        if (_newCol == CURRENT_MAP_CHUNK_COL && _newRow == CURRENT_MAP_CHUNK_ROW)
        {
            return;
        }

        Vector2 _fromList = new Vector2(CURRENT_MAP_CHUNK_COL, CURRENT_MAP_CHUNK_ROW);
        Vector2 _toList = new Vector2(_newCol, _newRow);

        List<Vector2> _fromListCheck = new List<Vector2>();
        List<Vector2> _toListCheck = new List<Vector2>();

        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                // Cells are paired by the same offset from the old centre and from the new centre,
                // so one list holds the old 3 by 3 block and the other the new one. Cells outside
                // the grid are dropped.
                _fromList.x = CURRENT_MAP_CHUNK_COL + i;
                _fromList.y = CURRENT_MAP_CHUNK_ROW + j;

                _toList.x = _newCol + i;
                _toList.y = _newRow + j;

                if (!_fromList.Equals(_toList))
                {
                    if (_fromList.x > -1 && _fromList.x < COL && _fromList.y > -1 && _fromList.y < ROW)
                    {
                        _fromListCheck.Add(_fromList);
                    }

                    if (_toList.x > -1 && _toList.x < COL && _toList.y > -1 && _toList.y < ROW)
                    {
                        _toListCheck.Add(_toList);
                    }
                }
            }
        }

        // Deactivation has to run before activation because the old and new blocks overlap. For
        // example, moving from (10,10) to (11,10) first turns off (10,10) at offset (0,0), then
        // turns it back on as offset (-1,0) of the new block.
        SetMapChunk(_fromListCheck, false);
        SetMapChunk(_toListCheck, true);

        CURRENT_MAP_CHUNK_COL = _newCol;
        CURRENT_MAP_CHUNK_ROW = _newRow;

        // The animal pool refreshes only when the active block actually moves.
        BattleController.Instance.animalPoolingController.RefreshActiveAnimal();
    }


    public static void HIDE_MAP()
    {
        RESET_CHUNK();

        // Also deactivates every interior, so nothing on the map stays visible.
        foreach (KeyValuePair<GlobalEnum.FieldID, BuildingInteriorProps> _kvp in buildingInteriorDict)
        {
            _kvp.Value.active = false;
        }
    }

    /// <summary>
    /// Ngecek apakah koordinat posisi character ada di chunk aktif
    /// </summary>
    public static bool CHECK_IS_ON_ACTIVE_CHUNK(Vector3 _position)
    {
        // Uses the same rounding as CHUNK_TEST. For example, with the centre at (11,10), a
        // position in column 12 passes and one in column 13 fails.
        int _newCol = Mathf.RoundToInt((_position.x + MAP_OFFSET_X) / CHUNK_SIZE);
        int _newRow = Mathf.RoundToInt((_position.y + MAP_OFFSET_Y) / CHUNK_SIZE);

        if (_newCol >= CURRENT_MAP_CHUNK_COL - 1 && _newCol <= CURRENT_MAP_CHUNK_COL + 1 &&
            _newRow >= CURRENT_MAP_CHUNK_ROW - 1 && _newRow <= CURRENT_MAP_CHUNK_ROW + 1)
        {
            return true;
        }

        return false;
    }

    public static void CLEAR_HOUSE_DATA()
    {

    }

    /// <summary>
    /// Uses the same first-match open-rectangle test as REFRESH_FIELD_ID, but changes no state.
    /// </summary>
    public static GlobalEnum.FieldID GET_FIELD_ID_BY_POSITION(Vector3 _position)
    {
        GlobalEnum.FieldID _fieldID = GlobalEnum.FieldID.MAP_CITY;
        bool _boolCheck = true;

        foreach (KeyValuePair<GlobalEnum.FieldID, BuildingInteriorProps> _kvp in buildingInteriorDict)
        {
            BuildingInteriorProps _interior = _kvp.Value;

            DimensionDummy _dimension = _interior.GetDimension;

            float _bLeft = _dimension.x - _dimension.w / 2f;
            float _bRight = _dimension.x + _dimension.w / 2f;
            float _bTop = _dimension.y + _dimension.h / 2f;
            float _bBottom = _dimension.y - _dimension.h / 2f;

            if ((_position.x < _bRight && _position.x > _bLeft && _position.y < _bTop && _position.y > _bBottom) && _boolCheck)
            {
                _fieldID = _kvp.Key;
                _boolCheck = false;
            }
        }

        return _fieldID;
    }

    public static void LOAD_CHUNK(AssetReference _asset)
    {
        // Instantiation starts only after the asset load completes. The new instance is only
        // logged and is not stored.
        Addressables.LoadAssetAsync<GameObject>(_asset).Completed += _async =>
        {
            _asset.InstantiateAsync().Completed += _instance =>
            {
                Debug.Log("CHUCK ADD COMPLETE!");
            };
        };
    }

    public static void UNLOAD_CHUNK(AssetReference _asset)
    {

    }

    public static GlobalEnum.FieldID GET_CURRENT_FIELD_ID
    {
        get
        {
            return currentFieldID;
        }
    }

    public static bool IS_INDOOR
    {
        get
        {
            // Any field other than these four outdoor IDs counts as indoor, including IDs that
            // have no registered interior.
            return currentFieldID != GlobalEnum.FieldID.MAP_CITY &&
                   currentFieldID != GlobalEnum.FieldID.GENERAL_FIELD_1 &&
                   currentFieldID != GlobalEnum.FieldID.DESERT_FIELD_1 &&
                   currentFieldID != GlobalEnum.FieldID.SNOW_FIELD_1;
        }
    }

    public static bool WEAPON_ALLOWED
    {
        get
        {
            // Weapons are blocked in the CITY region or indoors, and allowed everywhere else.
            bool _result = true;
            if (selectedMapRegion == GlobalEnum.MapRegion.CITY)
            {
                _result = false;
            }
            if (IS_INDOOR)
            {
                _result = false;
            }
            return _result;
        }
    }

    /// <summary>
    /// Null until an MC_HOUSE interior is registered.
    /// </summary>
    public static MCHouseProps GET_HOUSE_INTERIOR { get { return houseInteriorProps; } }
}
