/*
 * Holds the day's enemy records per field in a lazily created singleton. Generate rebuilds the
 * whole table from RegionDataManager's regions: each field keeps yesterday's living enemies with
 * their delay counted down, then every monster spawn point with positions adds new ones through
 * GeneratePerDay. AddNewEnemy places extra enemies at a field's first usable monster spawn point,
 * and UpdateStatusEnemyPerDay writes a live enemy's status back into its record. IsHaveData and
 * GetEnemyPer_FIELD read the table.
 */
using System.Collections.Generic;
using GlobalEnum;
using MonsterEnum;

public class TempData_ENEMY_PerDay
{
    private static TempData_ENEMY_PerDay instance;
    public static TempData_ENEMY_PerDay Instance
    {
        get
        {
            if (instance == null)
                instance = new TempData_ENEMY_PerDay();
            return instance;
        }
    }

    private Dictionary<FieldID, List<TempSave_ENEMY_FIELD>> enemyFieldDict = new Dictionary<FieldID, List<TempSave_ENEMY_FIELD>>();

    public void Generate()
    {
        // The new table is built aside and swapped in at the end. This keeps yesterday's lists
        // readable through the loop, and fields that no region lists any more drop out.
        Dictionary<FieldID, List<TempSave_ENEMY_FIELD>> _newDict = new Dictionary<FieldID, List<TempSave_ENEMY_FIELD>>();

        foreach (RegionData _region in RegionDataManager.GET_REGIONS_DATA())
        {
            if (_region == null)
                continue;

            foreach (KeyValuePair<string, RegionField> _field in _region.regionSpawnPointDict)
            {
                FieldID _fieldID = _field.Value.fieldID;
                List<TempSave_ENEMY_FIELD> _list = new List<TempSave_ENEMY_FIELD>();

                List<TempSave_ENEMY_FIELD> _yesterday;
                if (enemyFieldDict.TryGetValue(_fieldID, out _yesterday))
                {
                    for (int i = 0; i < _yesterday.Count; i++)
                    {
                        // Dead enemies are not carried over: of two records with health 0 and 5,
                        // only the second survives into today.
                        if (_yesterday[i].STATUS.Health <= 0)
                            continue;

                        // The record object itself is reused, so its delay drops in place by one a
                        // day and stops at 0.
                        if (_yesterday[i].CURRENT_DELAY > 0)
                            _yesterday[i].CURRENT_DELAY -= 1;
                        _list.Add(_yesterday[i]);
                    }
                }

                if (_field.Value.baseSpawnPointDatas != null)
                {
                    for (int i = 0; i < _field.Value.baseSpawnPointDatas.Length; i++)
                    {
                        SpawnPointData_Monster _spawnPoint = _field.Value.baseSpawnPointDatas[i] as SpawnPointData_Monster;
                        // Resource spawn points fail the cast and are skipped, as are monster
                        // points with no positions.
                        if (_spawnPoint == null || _spawnPoint.Positions == null || _spawnPoint.Positions.Count == 0)
                            continue;

                        // Every spawn point appends to the same list, so a later point of the same
                        // type also sees the enemies an earlier one added.
                        GenerateSpawnPoint(_spawnPoint, _list);
                    }
                }

                // If two region entries name the same FieldID, the later list replaces the earlier
                // one.
                _newDict[_fieldID] = _list;
            }
        }

        enemyFieldDict = _newDict;
    }

    private void GenerateSpawnPoint(SpawnPointData_Monster _spawnPoint, List<TempSave_ENEMY_FIELD> _list)
    {
        // Groups this type's existing records by monster ID string. For example, two records of
        // one ID and one of another give two keys, with lists of 2 and 1. GeneratePerDay receives
        // this grouping before SpawnPerDay_Monsters is read.
        Dictionary<string, List<TempSave_ENEMY_FIELD>> _spawned = new Dictionary<string, List<TempSave_ENEMY_FIELD>>();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].SPAWN_POINT_TYPE != _spawnPoint.spawnPointType)
                continue;

            string _key = _list[i].MONSTER_ID.ToString();
            if (!_spawned.ContainsKey(_key))
                _spawned.Add(_key, new List<TempSave_ENEMY_FIELD>());
            _spawned[_key].Add(_list[i]);
        }

        _spawnPoint.GeneratePerDay(_spawned);

        List<MonsterID> _monsters = _spawnPoint.SpawnPerDay_Monsters;
        for (int i = 0; i < _monsters.Count; i++)
        {
            EnemyData _data = GetEnemyData(_monsters[i]);
            // A monster with no EnemyData in AssetsManager's pool is skipped, but i still
            // advances, so loots stay paired by position.
            if (_data == null)
                continue;

            TempSave_ENEMY_FIELD _enemy = new TempSave_ENEMY_FIELD();
            _enemy.MONSTER_ID = _monsters[i];
            _enemy.SPAWN_POINT_TYPE = _spawnPoint.spawnPointType;
            _enemy.INDEX_POSITION = _spawnPoint.GetRandomIndexPosition;
            _enemy.STATUS = _data.enemyStatus;
            _enemy.CURRENT_DELAY = 0;
            // Monster i takes loot i. With three monsters and two loot entries, the third monster
            // gets an empty CollectItems_Dict.
            _enemy.LOOTS = i < _spawnPoint.Loots.Count ? _spawnPoint.Loots[i] : new CollectItems_Dict();
            _list.Add(_enemy);
        }
    }

    public void AddNewEnemy(FieldID _fieldID, MonsterID _monsterID, int _count, CollectItems_Dict _items)
    {
        EnemyData _data = GetEnemyData(_monsterID);
        if (_data == null)
            return;

        SpawnPointData_Monster _spawnPoint = null;
        RegionField _field = RegionDataManager.GET_REGION_FIELD_DATA(_fieldID);
        if (_field != null && _field.baseSpawnPointDatas != null)
        {
            // The loop stops at the first monster spawn point that has positions; later ones are
            // never used.
            for (int i = 0; i < _field.baseSpawnPointDatas.Length && _spawnPoint == null; i++)
            {
                SpawnPointData_Monster _monsterPoint = _field.baseSpawnPointDatas[i] as SpawnPointData_Monster;
                if (_monsterPoint != null && _monsterPoint.Positions != null && _monsterPoint.Positions.Count > 0)
                    _spawnPoint = _monsterPoint;
            }
        }

        if (_spawnPoint == null)
            return;

        // The field entry is created even when _count is 0. That leaves an empty list, which
        // IsHaveData still reports as no data.
        if (!enemyFieldDict.ContainsKey(_fieldID))
            enemyFieldDict.Add(_fieldID, new List<TempSave_ENEMY_FIELD>());

        for (int i = 0; i < _count; i++)
        {
            TempSave_ENEMY_FIELD _enemy = new TempSave_ENEMY_FIELD();
            _enemy.MONSTER_ID = _monsterID;
            _enemy.SPAWN_POINT_TYPE = _spawnPoint.spawnPointType;
            _enemy.INDEX_POSITION = UnityEngine.Random.Range(0, _spawnPoint.Positions.Count);
            _enemy.STATUS = _data.enemyStatus;
            _enemy.CURRENT_DELAY = 0;
            _enemy.LOOTS = _items;
            enemyFieldDict[_fieldID].Add(_enemy);
        }
    }

    public void UpdateStatusEnemyPerDay(FieldID _fieldID, Enemy _enemy)
    {
        List<TempSave_ENEMY_FIELD> _list;
        if (!enemyFieldDict.TryGetValue(_fieldID, out _list))
            return;

        // Only living records match, and the first one in list order wins; a record already marked
        // dead is never rewritten.
        TempSave_ENEMY_FIELD _save = _list.Find(_e => _e.MONSTER_ID == _enemy.GetID
            && _e.INDEX_POSITION == _enemy.INDEX_POSITION
            && _e.SPAWN_POINT_TYPE == _enemy.SPAWN_POINT_TYPE
            && _e.STATUS.Health > 0);

        if (_save == null)
            return;

        BaseStatus _status = _enemy.characterStatus.GetStatus;
        // An enemy that has died is stored with health 0 whatever its status says, so the next
        // Generate drops it.
        if (_enemy.IS_DIED)
            _status.Health = 0;
        _save.STATUS = _status;
    }

    public bool IsHaveData(FieldID _fieldID)
    {
        List<TempSave_ENEMY_FIELD> _list;
        return enemyFieldDict.TryGetValue(_fieldID, out _list) && _list.Count > 0;
    }

    public List<TempSave_ENEMY_FIELD> GetEnemyPer_FIELD(FieldID _fieldID)
    {
        List<TempSave_ENEMY_FIELD> _list;
        // An unknown field yields a new empty list, and changes to it do not reach the table; a
        // known field's list is the live one.
        if (!enemyFieldDict.TryGetValue(_fieldID, out _list))
            return new List<TempSave_ENEMY_FIELD>();
        return _list;
    }

    private EnemyData GetEnemyData(MonsterID _monsterID)
    {
        return AssetsManager.Instance.enemyDataPool.Find(_e => _e.monsterID == _monsterID);
    }
}
