/*
 * Base asset for a spawn point that decides, once per day, which monsters or resources appear
 * there, which stored positions are still free and what loot each entity carries. A subclass's
 * GeneratePerDay first calls Reset, which clears the day's totals and ID lists and refills the
 * pool of position indexes. It then calls GeneratePerDay_Monster or GeneratePerDay_Resources with
 * its own table. Generation lowers counts by what a save says already exists and removes those
 * saved positions from the pool. Callers then pop IDs with GetMonsterID or GetResourcesID and take
 * positions from GetRandomIndexPosition. loots holds one table per generated entity, in the same
 * order as the generated IDs.
 */
using ChemistEventEnum;
using GlobalEnum;
using MonsterEnum;
using ResourcesEnum;
using System;
using System.Collections.Generic;
using TimeEnum;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public abstract class BaseSpawnPointData : ScriptableObject
{
    public List<Vector3> Positions;
    /// <summary>
    /// The PerDay totals sum the rolled counts after saved entries are subtracted, while the Max
    /// totals sum each table entry's configured Max.
    /// </summary>
    protected int totalMonsterPerDay = 0;
    protected int totalResourcesPerDay = 0;
    protected int totalMaxMonster = 0;
    protected int totalMaxResources = 0;
    /// <summary>
    /// Keyed by the ID enum's ToString. Each list's Count is how many of that ID the save already
    /// holds, and each entry's INDEX_POSITION is taken out of the position pool.
    /// </summary>
    protected Dictionary<string, List<TempSave_RESOURCES_FIELD>> dict_has_been_spawned_RESOURCES;
    protected Dictionary<string, List<TempSave_ENEMY_FIELD>> dict_has_been_spawned_ENEMY;
    /// <summary>
    /// Queues of the day's IDs, consumed from the front by GetMonsterID and GetResourcesID; the
    /// monster queue is shuffled together with loots.
    /// </summary>
    private List<MonsterID> spawnPerDay_Monsters;
    private List<ResourcesID> spawnPerDay_Resources;

    /// <summary>
    /// Public copies filled in generation order that this class neither pops nor shuffles, so they
    /// keep the full day's list.
    /// </summary>
    public List<MonsterID> spawnPerDay_Monsters2;
    public List<ResourcesID> spawnPerDay_Resources2;
    /// <summary>
    /// Pool of position indexes not yet handed out; filled with 0 to Positions.Count - 1 by
    /// ResetPosition and drained by GetRandomIndexPosition and by saved positions.
    /// </summary>
    private List<int> indexPositions;

    public List<CollectItems_Dict> loots;

    [SerializeField] protected Color color;

    [SerializeField] protected SpawnPointType _spawnPointType;
    public MapRegion _mapRegion;
    public abstract CharacterIDEnum.CharacterType characterType { get; }
    public abstract SpawnPointType spawnPointType { get; }

    public abstract int GetTotalCanSpawned { get; }

    /// <summary>
    /// Draws without replacement: pool [0,1,2] with a roll of 1 returns 1 and leaves [0,2]. With
    /// the pool null or empty it falls back to any index of Positions, which can repeat, and to 0
    /// when there are no positions.
    /// </summary>
    public int GetRandomIndexPosition
    {
        get
        {

            int indexRandom = indexPositions == null ? 0 : Random.Range(0, indexPositions.Count);
            if (indexPositions == null || indexPositions.Count == 0) {
                if(Positions == null || Positions.Count == 0) {
                    return 0;
                }
                return Random.Range(0, Positions.Count);
            } else {
                int position = indexPositions[indexRandom];
                if(indexPositions != null) {
                    indexPositions.RemoveAt(indexRandom);
                }
                return position;
            }
        }
    }

    // Chemist Weather
    [Header("Param")]
    [SerializeField] protected List<TimeEnum.WeatherState> weatherSpawnList;
    [SerializeField] protected string reqEventID;
    public UnityEngine.Vector3 GetRandomPosition
    {
        get
        {
            int randomIndex = Random.Range(0, Positions.Count);
            return Positions[randomIndex];
        }
    }
    public List<CollectItems_Dict> Loots => loots;

    public Vector3 GetPositionAt(int index) => Positions[index];
    public List<MonsterID> SpawnPerDay_Monsters => spawnPerDay_Monsters;
    public List<ResourcesID> SpawnPerDay_Resources => spawnPerDay_Resources;

    public List<WeatherState> WeatherSpawnList => weatherSpawnList;

    /// <summary>
    /// An unparsable or null reqEventID gives NONE, which the subclasses treat as no required
    /// event.
    /// </summary>
    public ChemistEventID GetReqEventIDEnum
    {
        get
        {
            if (!Enum.TryParse(reqEventID, out ChemistEventID result))
            {
                return ChemistEventID.NONE;
            }

            return result;
        }
    }
    [Header("Active between Event ID")]
    public bool useActiveBetween = false;
    [SerializeField] protected string activeBetweenEventIDStart;
    public ChemistEventID GetActiveBetweenEventIDStart
    {
        get
        {
            if (!Enum.TryParse(activeBetweenEventIDStart, out ChemistEventID result))
            {
                return ChemistEventID.NONE;
            }

            return result;
        }
    }
    [SerializeField] protected string activeBetweenEventIDEnd;
    public ChemistEventID GetActiveBetweenEventIDEnd
    {
        get
        {
            if (!Enum.TryParse(activeBetweenEventIDEnd, out ChemistEventID result))
            {
                return ChemistEventID.NONE;
            }

            return result;
        }
    }
    [Header("Disable between Event ID")]
    public bool useDisableBetween = false;
    [SerializeField] protected string disableBetweenEventIDStart;
    public ChemistEventID GetDisableBetweenEventIDStart
    {
        get
        {
            if (!Enum.TryParse(disableBetweenEventIDStart, out ChemistEventID result))
            {
                return ChemistEventID.NONE;
            }

            return result;
        }
    }
    [SerializeField] protected string disableBetweenEventIDEnd;
    public ChemistEventID GetDisableBetweenEventIDEnd
    {
        get
        {
            if (!Enum.TryParse(disableBetweenEventIDEnd, out ChemistEventID result))
            {
                return ChemistEventID.NONE;
            }

            return result;
        }
    }

    /// <summary>
    /// Rolls each entry's count, subtracts saved entities, then appends that many IDs and empty
    /// loot tables. It spreads the rolled loot over them and shuffles IDs and loot together. It
    /// expects Reset to have run, so the lists exist and the position pool is full.
    /// </summary>
    protected void GeneratePerDay_Monster(SpawnPoint_DICT_Monster monster_dict)
    {
        //reset loot
        if (loots == null)
        {
            loots = new List<CollectItems_Dict>();
        }
        else
        {
            loots.Clear();
        }

        int monsterMax;
        int spawnCountMonster;
        foreach (KeyValuePair<MonsterID, MinMaxNLoots> item in monster_dict)
        {
            // Int Random.Range excludes its upper bound, so the + 1 makes Max inclusive: Min 2 and
            // Max 4 roll 2, 3 or 4.
            monsterMax = Random.Range(item.Value.Min, item.Value.Max + 1);
            if (dict_has_been_spawned_ENEMY != null)
            {
                if (dict_has_been_spawned_ENEMY.ContainsKey(item.Key.ToString()))
                {
                    // Floors at 0: a roll of 4 with 3 saved gives 1, and with 6 saved gives 0.
                    monsterMax = Mathf.Clamp(monsterMax - dict_has_been_spawned_ENEMY[item.Key.ToString()].Count, 0, monsterMax); //monster per day / kill yesterday maybe
                }

                foreach (KeyValuePair<string, List<TempSave_ENEMY_FIELD>> itemSave in dict_has_been_spawned_ENEMY)
                {
                    if (itemSave.Key.Equals(item.Key.ToString()))
                    {
                        for(int i = 0; i < itemSave.Value.Count; i++)
                        {
                            // Saved positions leave the pool so that GetRandomIndexPosition does
                            // not return them today.
                            if (indexPositions.Contains(itemSave.Value[i].INDEX_POSITION))
                                indexPositions.Remove(itemSave.Value[i].INDEX_POSITION);
                        }
                        break;
                    }
                }
            }

            int lootStartMonster = loots.Count;
            for (int i = 0; i < monsterMax; i++)
            {
                spawnPerDay_Monsters2.Add(item.Key);
                spawnPerDay_Monsters.Add(item.Key);
                loots.Add(new CollectItems_Dict());
            }

            //spawn loot
            int iSpawnMonster = 0;
            foreach(KeyValuePair<ItemIDData, int> lootItem in item.Value.AllLoots)
            {
                spawnCountMonster = lootStartMonster;
                int monsterLootCount = 0;
                // The amount comes from the same enumeration position in MedianLoots: with no
                // value there the item gets 0, otherwise a roll from base to base + median
                // inclusive.
                if (iSpawnMonster < item.Value.MedianLoots.Count)
                    monsterLootCount = Random.Range(lootItem.Value, lootItem.Value + item.Value.MedianLoots[iSpawnMonster] + 1);

                // Units are dealt round robin over this entry's slots, restarting at
                // lootStartMonster for each loot item: 3 monsters in slots 5 to 7 with 4 units
                // gives 5, 6, 7, 5. When monsterMax is 0 no slot exists, and the caught exception
                // skips the unit.
                for (int i = 0; i < monsterLootCount; i++)
                {
                    try
                    {
                        if (loots[spawnCountMonster].ContainsKey(lootItem.Key))
                        {
                            loots[spawnCountMonster][lootItem.Key] += 1;
                        }
                        else
                        {
                            loots[spawnCountMonster].Add(lootItem.Key, 1);
                        }
                    }
                    catch (System.Exception) { }


                    spawnCountMonster++;

                    if (spawnCountMonster >= loots.Count)
                    {
                        spawnCountMonster = lootStartMonster;
                    }
                }

                iSpawnMonster++;
            }

            // GetTotalCanSpawned reports this running sum, which equals the number of IDs
            // appended.
            totalMonsterPerDay += monsterMax;
            totalMaxMonster += item.Value.Max;
        }

        ShuffleMonstersAndLoots();
    }

    /// <summary>
    /// Uses the same roll, save subtraction and pool pruning as the monster version. Loot follows a
    /// running cursor and nothing is shuffled, so loots[i] stays paired with
    /// spawnPerDay_Resources[i].
    /// </summary>
    protected void GeneratePerDay_Resources(SpawnPoint_DICT_Resources resources_dict)
    {
        //reset loot
        if (loots == null)
        {
            loots = new List<CollectItems_Dict>();
        }
        else
        {
            loots.Clear();
        }

        // temp_IndexLoot is the next slot to receive loot and temp_IndexLoot_Start is the first
        // slot of the current entry. Both move past each entry, so entries never share slots.
        int indexLoot = 0;
        int temp_IndexLoot = 0;
        int temp_IndexLoot_Start = 0;
        foreach (KeyValuePair<ResourcesID, MinMaxNLoots> item in resources_dict)
        {
            int resourcesMax = Random.Range(item.Value.Min, item.Value.Max + 1);


            if (dict_has_been_spawned_RESOURCES != null)
            {
                if (dict_has_been_spawned_RESOURCES.ContainsKey(item.Key.ToString()))
                {
                    resourcesMax = Mathf.Clamp(resourcesMax - dict_has_been_spawned_RESOURCES[item.Key.ToString()].Count, 0, resourcesMax); //resources per day / kill yesterday maybe
                }

                // remove position by index from save
                foreach (KeyValuePair<string, List<TempSave_RESOURCES_FIELD>> itemSave in dict_has_been_spawned_RESOURCES)
                {
                    if (itemSave.Key.Equals(item.Key.ToString()))
                    {
                        for (int i = 0; i < itemSave.Value.Count; i++)
                        {
                            if (indexPositions.Contains(itemSave.Value[i].INDEX_POSITION))
                                indexPositions.Remove(itemSave.Value[i].INDEX_POSITION);
                        }
                        break;
                    }
                }
            }

            for (int i = 0; i < resourcesMax; i++)
            {
                spawnPerDay_Resources2.Add(item.Key);
                spawnPerDay_Resources.Add(item.Key);
                loots.Add(new CollectItems_Dict());

            }

            //spawn loot
            int iSpawnRes = 0;
            foreach (KeyValuePair<ItemIDData, int> lootItem in item.Value.AllLoots)
            {
                indexLoot = 0;
                int lootCount = 0;
                try
                {
                    // A missing MedianLoots value is caught and treated as 0, so the item still
                    // gets exactly its base amount, unlike the monster version, which gives 0.
                    lootCount = item.Value.MedianLoots[iSpawnRes];
                } catch (System.Exception e)
                {
                    lootCount = 0;
                }
                indexLoot += Random.Range(lootItem.Value, lootItem.Value + lootCount + 1);

                // Skipped when resourcesMax is 0. The cursor is not reset per loot item: with
                // slots 0 and 1, a first item of 3 units fills 0, 1, 0 and the next item starts at
                // 1.
                for (int i = 0; i < indexLoot && resourcesMax > 0; i++)
                {
                    if (loots[temp_IndexLoot].ContainsKey(lootItem.Key))
                    {
                        loots[temp_IndexLoot][lootItem.Key] += 1;
                    }
                    else
                    {
                        loots[temp_IndexLoot].Add(lootItem.Key, 1);
                    }

                    temp_IndexLoot++;
                    // Wraps back to this entry's first slot; the list end is this entry's last
                    // slot because its IDs were appended last.
                    if (temp_IndexLoot >= spawnPerDay_Resources.Count)
                    {
                        temp_IndexLoot = temp_IndexLoot_Start;
                    }
                }

                iSpawnRes++;
            }

            totalResourcesPerDay += resourcesMax;
            totalMaxResources += item.Value.Max;

            // Start 0 with 2 resources makes the next entry begin at slot 2.
            temp_IndexLoot = temp_IndexLoot_Start + resourcesMax;
            temp_IndexLoot_Start += resourcesMax;
        }

    }
    /// <summary>
    /// Refills the pool with every index of Positions, so 3 positions give [0,1,2]; indexes handed
    /// out or removed earlier become available again.
    /// </summary>
    public void ResetPosition()
    {
        if (indexPositions == null)
        {
            indexPositions = new List<int>();
        }
        else
        {
            indexPositions.Clear();
        }

        for (int i = 0; i < Positions.Count; i++)
        {
            indexPositions.Add(i);
        }
    }

    /// <summary>
    /// Must run before a GeneratePerDay_* call, since generation appends to these lists and adds to
    /// the totals.
    /// </summary>
    protected void Reset()
    {
        totalMonsterPerDay = 0;
        totalResourcesPerDay = 0;

        totalMaxMonster = 0;
        totalMaxResources = 0;

        if (spawnPerDay_Monsters == null)
        {
            spawnPerDay_Monsters = new List<MonsterID>();
        }
        else
        {
            spawnPerDay_Monsters.Clear();
        }

        if (spawnPerDay_Resources == null)
        {
            spawnPerDay_Resources = new List<ResourcesID>();
        }
        else
        {
            spawnPerDay_Resources.Clear();
        }

        ResetPosition();

        if (spawnPerDay_Monsters2 == null)
        {
            spawnPerDay_Monsters2 = new List<MonsterID>();
        }
        else
        {
            spawnPerDay_Monsters2.Clear();
        }

        if (spawnPerDay_Resources2 == null)
        {
            spawnPerDay_Resources2 = new List<ResourcesID>();
        }
        else
        {
            spawnPerDay_Resources2.Clear();
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle that applies the same swaps to IDs and loot, so each monster keeps its
    /// own loot; Random.Range(i, count) picks from i to count - 1.
    /// </summary>
    private void ShuffleMonstersAndLoots()
    {
        int count = Mathf.Min(spawnPerDay_Monsters.Count, loots.Count);
        for (int i = 0; i < count; i++)
        {
            int randomIndex = UnityEngine.Random.Range(i, count);
            MonsterID tempID = spawnPerDay_Monsters[i];
            spawnPerDay_Monsters[i] = spawnPerDay_Monsters[randomIndex];
            spawnPerDay_Monsters[randomIndex] = tempID;
            CollectItems_Dict tempLoot = loots[i];
            loots[i] = loots[randomIndex];
            loots[randomIndex] = tempLoot;
        }
    }

    private List<T> ShuffleList<T>(List<T> _list)
    {
        List<T> shuffleList = new List<T>(_list);
        int count = shuffleList.Count;
        for (int i = 0; i < count; i++)
        {
            T temp = shuffleList[i];
            int randomIndex = UnityEngine.Random.Range(i, count);
            shuffleList[i] = shuffleList[randomIndex];
            shuffleList[randomIndex] = temp;
        }
        return shuffleList;
    }

    /// <summary>
    /// Pops the front of the queue. After generation, at most GetTotalCanSpawned calls succeed, and
    /// a call on an empty queue throws from the list indexer.
    /// </summary>
    public MonsterID GetMonsterID()
    {
        MonsterID id = spawnPerDay_Monsters[0];
        spawnPerDay_Monsters.RemoveAt(0);
        return id;
    }

    public ResourcesID GetResourcesID()
    {
        ResourcesID id = spawnPerDay_Resources[0];
        spawnPerDay_Resources.RemoveAt(0);
        return id;
    }
}
