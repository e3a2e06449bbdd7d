/*
 * Collects editor test actions, each exposed as an Inspector context-menu entry. Each one reads
 * values from this component's serialized fields and passes them to a game-wide manager or
 * singleton. The actions unlock monster log entries and fish records, shift spawn point positions,
 * split a Tilemap into sprite objects, change weather, time and disease state, spawn emoticons,
 * call birds and force a player animation. They share no state beyond those fields and can be run
 * in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using RotaryHeart.Lib.SerializableDictionary;
using FMODUnity;
using CharacterChemist.Animation;

public class DummyDummyan : MonoBehaviour
{
    
    [Header("DLC")]
    public DLC_ENUM.DLC_NAME dlcName;

    #region UPGRADE STAMINA
        public GlobalEnum.UpgradeType upType;

        public List<UpgradeEnum.UpgradeID> upgradeDatasStamina;

        public List<UpgradeEnum.UpgradeID> upgradeDatasHP;

    #endregion

    #region SAVE FILE
        
        [Header("Save File")]
        public SaveObject saveObject;
    
    #endregion

    #region OFFSET
        [Header("Offset BaseSpawnPointData")]
        public List<BaseSpawnPointData> listSpawnPoint;
        public Vector3 offsetBaseSpawnPointData;

        public MonsterEnum.MonsterID monsterID;
        #region  KILLED
            public KillMonsters_Dict killDict;
       #endregion        

    #endregion

    public Rigidbody2D rigid;
    public Transform target;
    public float jumpPower;
    public int numJump;
 
    public float duration;

    public bool snipping;

    private bool doit;

    public List<GlobalEnum.TypeAnimation> typeanim;

    public GameObject tileeee;
    public float degress;
    public Vector3 vTest;

    // PLAY EMOT TEST
    #region EMOT
        [Header("Test Emot")]
        public GlobalEnum.EmoticonIDEnum emotID;

        public Vector3 emotOffset;
    #endregion

    public TimeEnum.WeatherState weatherState;


    // test ramdom
    public List<int> testint;

    public NPC npc;
    public GlobalEnum.TypeAnimation npcanim;
    public bool islooping;
    public GlobalEnum.Direction dirnpc;

    public float jam;

    public Transform currentTrans;
    public Transform targetTrans;
    public Vector2 dir;

    public ItemIDStacking collectionItem_1;
    public ItemIDStacking collectionItem_2;

    #region BIRD
        public int indexPosBird;
    #endregion

    public ChemistEventEnum.ChemistEventID eventID;
    public TriggerPosition triggerPosition;
    #region INIT DLC
        [ContextMenu("INIT DLC")]
        public void initdlc()
        {
            // Runs the DLC manager's initialisation on demand.
            DLCManager.INIT();
        }


    #endregion

    [ContextMenu("UnlockEnemy")]
    void UnlockEnemy()
    {
        // Adds only the single monsterID chosen in the Inspector to the battle monster log.
        BattleManager.ADD_LOG_MONSTER(monsterID);
    }

    #region UNLOCK ALL ENEMY
        [ContextMenu("Unlock All Enemy")]
        void UnlockAllEnemies()
        {
            // Walks every declared MonsterID value and logs only those whose integer value is
            // strictly between 10 and 1000, i.e. 11 through 999.
            foreach (MonsterEnum.MonsterID item in System.Enum.GetValues(typeof(MonsterEnum.MonsterID))) 
            {
                if((int)item > 10 && (int)item < 1000)
                {
                    BattleManager.ADD_LOG_MONSTER(item);
                }
            }
        }
    #endregion

    #region UNLOCK ALL FISH
        [ContextMenu("Unlock All Fish")]
        void unlockfish()
        {
            for (int i = 0; i < AssetsManager.Instance.fishLevelPool.Count; i++)
            {
                // The float Random.Range includes both ends, so each fish in the pool is recorded
                // once with a weight inside its tier's minimum–maximum range.
                float weight = UnityEngine.Random.Range(AssetsManager.Instance.fishLevelPool[i].FISH_TIER.weightMin, AssetsManager.Instance.fishLevelPool[i].FISH_TIER.weightMax);

                FishingManager.FishRecordListUpdate(AssetsManager.Instance.fishLevelPool[i].ID, weight);
            }
        }
    #endregion

    #region ADD OFFSET BASE SPAWN POINT
        [ContextMenu("Add Offset BaseSpawnPointData")]
        void AddOffsetBaseSpawnPointData()
        {
            for (int i = 0; i < listSpawnPoint.Count; i++)
            {
                for (int j = 0; j < listSpawnPoint[i].Positions.Count; j++)
                {
                    Debug.Log("Start = " + listSpawnPoint[i].Positions[j]);
                    // The offset is added in place to the stored positions, so every run shifts
                    // them again; running twice with offset (1,0,0) moves (0,0,0) to (2,0,0). The
                    // logs show each position before and after.
                    listSpawnPoint[i].Positions[j] += offsetBaseSpawnPointData;
                    Debug.Log("END = " + listSpawnPoint[i].Positions[j]);
                }
            }
        }
    #endregion


    #region CHANGE ANIMATION TOOL
        [ContextMenu("Add Quest Monster")]
        public void AddQuestMonster()
        {
        }
        /// <summary>
        /// Uses the same cell scan as the cliff generator, but there is no continue after an object
        /// is created. As a result, a non-skipped cell holding a Tile asset yields two children:
        /// "Clift", with a ChemistCustomObject, and "Cliff", with only a SpriteRenderer.
        /// </summary>
        [ContextMenu("check tilemap")]
        void CheckTilemap()
        {
            Tilemap mp = GetComponent<Tilemap>();

            BoundsInt bounds = mp.cellBounds;
    
            TileBase[] allTiles = mp.GetTilesBlock(bounds);

            Vector3 vector = new Vector3(16,16,0);
            int sizeX = 0;
            while(sizeX < bounds.size.x)
            {
                int sizeY = 0;
                while(sizeY < bounds.size.y)
                {
                    Vector3Int pos = new Vector3Int(bounds.xMin + sizeX, bounds.yMin + sizeY, 0);
                    if(mp.HasTile(pos))
                    {
                        Sprite sp = mp.GetSprite(pos);

                        if(sp.name == "MAP_TILE_GENERAL_GROUND3" || sp.name == "MAP_OBJECT_GENERAL_CLIFF2E" || sp.name == "MAP_OBJECT_GENERAL_CLIFF3C" || sp.name == "MAP_OBJECT_GENERAL_CLIFF1E")
                        {
                            sizeY ++;
                            continue;
                        }

                        GameObject objTester = new GameObject();
                        objTester.name = "Clift " + sizeX + "_" + sizeY;
                        objTester.AddComponent<ChemistCustomObject>();
                        objTester.AddComponent<SpriteRenderer>();
                        objTester.GetComponent<SpriteRenderer>().sprite = sp;

                        Vector3 vcell = mp.CellToWorld(pos);

                        if(mp.HasTile(pos))
                        {
                            objTester.transform.position = vcell + vector;
                        }
                        objTester.transform.SetParent(transform);
                    }

                    Tile tile = mp.GetTile<Tile>(pos);
                    if(tile != null)
                    {
                        GameObject objCliff = new GameObject();
                        objCliff.name = "Cliff " + sizeX + "_" + sizeY;

                        objCliff.AddComponent<SpriteRenderer>();

                        objCliff.GetComponent<SpriteRenderer>().sprite = tile.sprite;

                        Vector3 vcell = mp.CellToWorld(pos);

                        if(mp.HasTile(pos))
                        {
                            objCliff.transform.position = vcell + vector;
                        }
                        objCliff.transform.SetParent(transform);
                    }
                    sizeY ++;
                }
                sizeX++;
            }
        }

        [ContextMenu("Angle")]
        void testangle()
        {
            // Converts degress to a unit direction and zeroes any component within 0.1 of zero to
            // hide floating-point error. At 90 degrees, cos gives about -4e-8, which becomes 0, so
            // vTest is (0, 1, 0); 45 degrees gives (0.707, 0.707, 0) unchanged.
            float angle = degress * Mathf.Deg2Rad;
            float vx = Mathf.Cos(angle);
            float valf = Mathf.Sin(angle);

            if(vx < 0.1 && vx > -0.1)
            {
                vx = 0;
            }
            if(valf < 0.1 && valf > -0.1)
            {
                valf = 0;
            }
            vTest = new Vector3(vx, valf, 0);
        }

        [ContextMenu("hapus anak mu")]
        void DeleteChildren()
        {
            // Destroys from the highest index downward so removals do not shift the indices still
            // to be visited.
            for (int i = transform.childCount-1; i > 0; i--)
            {
                DestroyImmediate(transform.GetChild(i).gameObject);
            }
        }
    #endregion

    private void Start()
    {
        doit = false;
        
        int gg = PlayerPrefs.GetInt(SaveSystemManager.SLOT);
    }


    [ContextMenu("get")]
    void LogDirection()
    {
        // Both transforms must be assigned; logs the direction vector from currentTrans to
        // targetTrans and the Direction derived from it.
        dir = FungsiJagat.GetDirectionV2From2Position(currentTrans.position, targetTrans.position);
        Debug.Log(dir);
        Debug.Log(FungsiJagat.GetDirection(dir));
    }

    void OnDestoy()
    {
    }

    void Test(CharacterAnimationNPC npc)
    {

    }

    [ContextMenu("Show Emot")]
    public void testLoadEmoticon()
    {
        // Spawns the chosen emoticon on the player's transform with emotOffset; the remaining
        // arguments are fixed.
        BattleController.Instance.emoticonPoolingController.Spawn(emotID, PlayerCharacter.Instance.gameObject.transform, emotOffset, 1, false);
    }

    [ContextMenu("Change Weather")]
    public void ChangeWeather()
    {
        WeatherManager.WEATHER_STATE = weatherState;
    }

    [ContextMenu("Start Disease")]
    public void startdisease()
    {
        DiseaseDataManager.START_DISEASE();
    }



    [ContextMenu("random list")]
    void ShuffleTestList()
    {
        Shuffle(testint);
    }

    void Shuffle(List<int> list)
    {
        // In-place Fisher–Yates shuffle: the integer Random.Range excludes its upper bound, so
        // slot i swaps with a random slot from i to Count - 1, possibly itself. For [1, 2, 3], i =
        // 0 picks among all three slots, i = 1 among the last two, and i = 2 can only swap with
        // itself. An empty list is left unchanged.
        for (int i = 0; i < list.Count; i++)
        {
            var temp = list[i];
            var randomIndex = Random.Range(i, list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }

    [ContextMenu("update time sec")]
    public void UpdateTime()
    {
        TimeManager.SET_TIME(jam);
    }

    [ContextMenu("checkkkk")]
    public bool CompareX<TKey, TValue>(Dictionary<TKey, TValue> dict1, Dictionary<TKey, TValue> dict2) 
    { 
        // Checks in order: the same reference (including two nulls) is equal, a single null is
        // not, and a count mismatch fails before any lookup.
        if (dict1 == dict2) 
        return true; 
        if ((dict1 == null) || (dict2 == null)) 
        return false; 
        if (dict1.Count != dict2.Count) 
        return false; 
    
        var valueComparer = EqualityComparer<TValue>.Default; 
    
        // Because the counts match, finding every key of dict1 in dict2 with an equal value (under
        // the default comparer) proves equality. {a:1,b:2} vs {b:2,a:1} passes; {a:1} vs {a:2}
        // fails on the value test.
        foreach (var kvp in dict1) 
        { 
            TValue value2; 
            if (!dict2.TryGetValue(kvp.Key, out value2)) 
            return false; 
            if (!valueComparer.Equals(kvp.Value, value2)) 
            return false; 
        } 
        return true; 
    }

    #region CALL BIRD
    [ContextMenu("call all bird")]
    void CallAllBirds()
    {
        // Calls the birds using the position index set in indexPosBird.
        BirdManager.Instance.Call_Birds(indexPosBird);
    }
    #endregion

    [ContextMenu("add event ID")]
    public void AddEventID()
    {
    }

    #region DIRECTION ANIM TEST
        
        [Header("MC")]
        public GlobalEnum.TypeAnimation animMC;

        [ContextMenu("Apply Animation MC")]
        public void ApplyAnimationMC()
        {
            // Forces the player to face Bottom and plays the Grooming animation, whatever the
            // Inspector fields hold.
            PlayerCharacter.Instance.SetDirection(GlobalEnum.Direction.Bottom);
            PlayerCharacter.Instance.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Grooming);
        }
    #endregion

}
