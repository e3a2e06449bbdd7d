/*
 * Tracks each field's resource records across days and carries them through saves. Generate
 * rebuilds the table from the regions: yesterday's records pass through PassDay, which drops, ages
 * or regrows them, then every resource spawn point with positions adds new ones through
 * GeneratePerDay. UpdateStatusResources writes a harvested object's status back and starts the
 * regrowth delay once the resource is depleted. Save flattens each loot dictionary into parallel
 * ID and count lists, and Load rebuilds the dictionaries from the spawn point data.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalEnum;
using ResourcesEnum;

public class TempData_RESOURCES_PerDay
{
    private static TempData_RESOURCES_PerDay instance;
    public static TempData_RESOURCES_PerDay Instance
    {
        get
        {
            if (instance == null)
                instance = new TempData_RESOURCES_PerDay();
            return instance;
        }
    }

    /// <summary>
    /// Save stores this very object in the save object. Generate and Load replace the field, not
    /// the object, so the save keeps the old table until the next Save.
    /// </summary>
    public ResourcesDictionary resourcesCollectionDict = new ResourcesDictionary();

    public void Generate()
    {
        // The new table is built aside and swapped in at the end, so fields missing from the
        // regions drop out.
        ResourcesDictionary _newDict = new ResourcesDictionary();

        foreach (RegionData _region in RegionDataManager.GET_REGIONS_DATA())
        {
            if (_region == null)
                continue;

            foreach (KeyValuePair<string, RegionField> _field in _region.regionSpawnPointDict)
            {
                FieldID _fieldID = _field.Value.fieldID;
                ResourcesCollectionPerDay _collection = new ResourcesCollectionPerDay();

                ResourcesCollectionPerDay _yesterday;
                if (resourcesCollectionDict.TryGetValue(_fieldID, out _yesterday))
                {
                    for (int i = 0; i < _yesterday.ListResources.Count; i++)
                    {
                        TempSave_RESOURCES_FIELD _resources = _yesterday.ListResources[i];
                        if (PassDay(_resources))
                            _collection.ListResources.Add(_resources);
                    }
                }

                if (_field.Value.baseSpawnPointDatas != null)
                {
                    for (int i = 0; i < _field.Value.baseSpawnPointDatas.Length; i++)
                    {
                        SpawnPointData_Resources _spawnPoint = _field.Value.baseSpawnPointDatas[i] as SpawnPointData_Resources;
                        if (_spawnPoint == null || _spawnPoint.Positions == null || _spawnPoint.Positions.Count == 0)
                            continue;

                        GenerateSpawnPoint(_fieldID, _spawnPoint, _collection.ListResources);
                    }
                }

                _newDict[_fieldID] = _collection;
            }
        }

        resourcesCollectionDict = _newDict;
    }

    /// <summary>
    /// Ages a resource by one day; returns false when it is gone and its place is free again.
    /// </summary>
    private bool PassDay(TempSave_RESOURCES_FIELD _resources)
    {
        ResourcesData _data = GetResourcesData(_resources.RESOURCES_ID);
        // Records whose resource ID has no data in the pool are dropped.
        if (_data == null)
            return false;

        bool _isDied = _resources.STATUS.Health <= 0 || _resources.CURRENT_SPAWN_TIME == 0;
        if (_isDied)
        {
            // Only trees outlive depletion; any other type is removed at the next Generate.
            if (_data.type != ResourcesType.TREE)
                return false;

            if (_resources.CURRENT_DELAY > 0)
                _resources.CURRENT_DELAY -= 1;

            // Example: a tree depleted with young_Spawn 3 gets delay 3. The delay counts down to
            // 2, then 1, and on the third Generate it reaches 0, so the tree restarts at spawn
            // time 1 with FASE_1 status. A dead tree whose delay is already 0 regrows at the next
            // Generate.
            if (_resources.CURRENT_DELAY == 0)
            {
                _resources.CURRENT_SPAWN_TIME = 1;
                _resources.STATUS = _data.GetStatus(ResourcesFase.FASE_1);
            }
            return true;
        }

        if (_resources.CURRENT_DELAY > 0)
            _resources.CURRENT_DELAY -= 1;

        // Example with young_Spawn 1 and mature_spawn 3: spawn times run 1, 2, 3, and FASE_2
        // status is set on the day the count reaches 3. The test is equality, so it fires once,
        // and the fresh status replaces any damage recorded before.
        _resources.CURRENT_SPAWN_TIME += 1;
        if (_resources.CURRENT_SPAWN_TIME == _data.mature_spawn)
            _resources.STATUS = _data.GetStatus(ResourcesFase.FASE_2);

        return true;
    }

    private void GenerateSpawnPoint(FieldID _fieldID, SpawnPointData_Resources _spawnPoint, List<TempSave_RESOURCES_FIELD> _list)
    {
        Dictionary<string, List<TempSave_RESOURCES_FIELD>> _spawned = new Dictionary<string, List<TempSave_RESOURCES_FIELD>>();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].SPAWN_POINT_TYPE != _spawnPoint.spawnPointType)
                continue;

            string _key = _list[i].RESOURCES_ID.ToString();
            if (!_spawned.ContainsKey(_key))
                _spawned.Add(_key, new List<TempSave_RESOURCES_FIELD>());
            _spawned[_key].Add(_list[i]);
        }

        _spawnPoint.GeneratePerDay(_spawned);

        List<ResourcesID> _resourcesList = _spawnPoint.SpawnPerDay_Resources;
        for (int i = 0; i < _resourcesList.Count; i++)
        {
            ResourcesData _data = GetResourcesData(_resourcesList[i]);
            if (_data == null)
                continue;

            // A young_Spawn of 0 or less starts at 1. With young_Spawn 2 and mature_spawn 2, the
            // resource starts at spawn time 2 and is already in FASE_2.
            int _spawnTime = _data.young_Spawn > 0 ? _data.young_Spawn : 1;
            ResourcesFase _fase = _spawnTime >= _data.mature_spawn ? ResourcesFase.FASE_2 : ResourcesFase.FASE_1;
            // Resource i takes loot i; past the end of Loots it gets an empty dictionary.
            CollectItems_Dict _loots = i < _spawnPoint.Loots.Count ? _spawnPoint.Loots[i] : new CollectItems_Dict();

            _list.Add(new TempSave_RESOURCES_FIELD(_fieldID, _spawnPoint.spawnPointType, _resourcesList[i],
                _data.GetStatus(_fase), _spawnPoint.GetRandomIndexPosition, _spawnTime, 0, _loots));
        }
    }

    public void UpdateStatusResources(FieldID _fieldID, ResourcesObject _object)
    {
        List<TempSave_RESOURCES_FIELD> _list = GetListSaveData(_fieldID);
        if (_list == null)
            return;

        // Unlike the enemy lookup, health is not checked here, so a depleted record is still found
        // and updated.
        TempSave_RESOURCES_FIELD _save = _list.Find(_r => _r.RESOURCES_ID == _object.RESOURCES_ID
            && _r.INDEX_POSITION == _object.INDEX_POSITION
            && _r.SPAWN_POINT_TYPE == _object.SPAWN_POINT_TYPE);

        if (_save == null)
            return;

        // This is read before STATUS is overwritten, so the delay and the discovery below run only
        // on the update that depletes the resource, not on later ones.
        bool _wasAlive = _save.STATUS.Health > 0 && _save.CURRENT_SPAWN_TIME > 0;
        _save.STATUS = _object.GetStatus;

        if (_wasAlive && _save.STATUS.Health <= 0)
        {
            ResourcesData _data = GetResourcesData(_save.RESOURCES_ID);
            _save.CURRENT_SPAWN_TIME = 0;
            // The delay is young_Spawn, or 1 when the data is missing or young_Spawn is 0 or less;
            // PassDay counts it down.
            _save.CURRENT_DELAY = _data != null && _data.young_Spawn > 0 ? _data.young_Spawn : 1;

            if (_data != null)
                WorldMapManager.DISCOVER_MAP_RESOURCE(_data.GetMapResourceID);
        }
    }

    public List<TempSave_RESOURCES_FIELD> GetListSaveData(FieldID _fieldID)
    {
        ResourcesCollectionPerDay _collection;
        if (!resourcesCollectionDict.TryGetValue(_fieldID, out _collection))
            return null;
        return _collection.ListResources;
    }

    public void Save()
    {
        foreach (ResourcesCollectionPerDay _collection in resourcesCollectionDict.Values)
        {
            foreach (TempSave_RESOURCES_FIELD _resources in _collection.ListResources)
            {
                // Keys and Values are read separately. Load pairs LOOT_ITEMS[i] with
                // LOOT_COUNTS[i], so both must come out in the same order.
                _resources.LOOT_ITEMS = _resources.LOOTS.Keys.Select(_item => _item.GetItemID).ToList();
                _resources.LOOT_COUNTS = _resources.LOOTS.Values.ToList();
            }
        }

        SaveSystemManager.saveObject.resourcesRecords = resourcesCollectionDict;
    }

    public void Load(SaveObject _save)
    {
        // A save with no records keeps whatever table is current.
        if (_save.resourcesRecords == null || _save.resourcesRecords.Count == 0)
            return;

        resourcesCollectionDict = _save.resourcesRecords;

        foreach (ResourcesCollectionPerDay _collection in resourcesCollectionDict.Values)
        {
            foreach (TempSave_RESOURCES_FIELD _resources in _collection.ListResources)
            {
                _resources.LOOTS = new CollectItems_Dict();
                // Each saved ID is turned back into its item through GetItemIDData and added with
                // the count at the same index.
                for (int i = 0; i < _resources.LOOT_ITEMS.Count; i++)
                    _resources.LOOTS.Add(GetItemIDData(_resources.LOOT_ITEMS[i]), _resources.LOOT_COUNTS[i]);
            }
        }
    }

    // The item of a loot, as the spawn points hold it
    private ItemIDData GetItemIDData(ItemEnum.ItemID _itemID)
    {
        // Searches regions, then fields, then resource spawn points and their loot keys, in that
        // order. It returns the first item with this ID, or null when none lists it.
        return RegionDataManager.GET_REGIONS_DATA().Where(_region => _region != null)
            .SelectMany(_region => _region.regionSpawnPointDict.Values).Where(_field => _field.baseSpawnPointDatas != null)
            .SelectMany(_field => _field.baseSpawnPointDatas).OfType<SpawnPointData_Resources>()
            .SelectMany(_spawnPoint => _spawnPoint.RESOURCES_DICT.Values).SelectMany(_loots => _loots.AllLoots.Keys)
            .FirstOrDefault(_item => _item.GetItemID == _itemID);
    }

    private ResourcesData GetResourcesData(ResourcesID _resourcesID)
    {
        return AssetsManager.Instance.resourcesDataPool.Find(_r => _r.resourcesID == _resourcesID);
    }
}
