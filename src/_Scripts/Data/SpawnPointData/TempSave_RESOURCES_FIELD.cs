/*
 * Serializable record of one resource on a field: its spawn slot, status, growth counter, regrowth
 * delay and loot. LOOTS is the form used at runtime; LOOT_ITEMS and LOOT_COUNTS are parallel lists
 * that Save fills and Load reads back.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TempSave_RESOURCES_FIELD
{
    public GlobalEnum.FieldID FIELD_ID;
    public GlobalEnum.SpawnPointType SPAWN_POINT_TYPE;
    public ResourcesEnum.ResourcesID RESOURCES_ID;
    public BaseStatus STATUS;
    public int INDEX_POSITION;
    /// <summary>
    /// Zero marks a depleted resource. Otherwise the value rises by one at each Generate, starting
    /// from young_Spawn or 1.
    /// </summary>
    public int CURRENT_SPAWN_TIME;
    public int CURRENT_DELAY;
    public CollectItems_Dict LOOTS;
    // the loots by their items' ids, for the save: an asset's reference doesn't outlive the run
    public List<ItemEnum.ItemID> LOOT_ITEMS = new List<ItemEnum.ItemID>();
    public List<int> LOOT_COUNTS = new List<int>();

    public TempSave_RESOURCES_FIELD() { }

    public TempSave_RESOURCES_FIELD(GlobalEnum.FieldID _fieldID, GlobalEnum.SpawnPointType _spawnPointType, ResourcesEnum.ResourcesID _resourcesID,
        BaseStatus _status, int _indexPosition, int _currentSpawnTime, int _currentDelay, CollectItems_Dict _loots)
    {
        FIELD_ID = _fieldID;
        SPAWN_POINT_TYPE = _spawnPointType;
        RESOURCES_ID = _resourcesID;
        STATUS = _status;
        INDEX_POSITION = _indexPosition;
        CURRENT_SPAWN_TIME = _currentSpawnTime;
        CURRENT_DELAY = _currentDelay;
        LOOTS = _loots;
    }
}
