/*
 * Acts as the battle scene's single access point and coordinator for every object pool. It exposes
 * itself through a static Instance set in Awake, builds all pools once in INIT, ticks most of them
 * each frame through UPDATE, and tears down and refills the world when a new region is triggered.
 * Region changes arrive through RegionDataManager.NewRegionTriggered and run as a coroutine that
 * releases enemies, resets pools, then respawns enemies, resources and fireflies for every field
 * of the selected region. It also keeps an ordered list of enemies moving toward the player, whose
 * positions serve as queue indices.
 */
using System.Collections;
using System.Collections.Generic;
using ChemistBattleAI;
using GlobalEnum;
using Sirenix.OdinInspector;
using UnityEngine;

public class BattleController : MonoBehaviour, IUpdate
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this object awakes and
    /// after it is destroyed.
    /// </summary>
    static BattleController instance;

    [Header("Controllers")]
    [SerializeField] EnemyPoolingController _enemyPoolingController;
    [SerializeField] ParticlePoolingController _particlePoolingController;
    [SerializeField] ParticleRubblePoolingController _particleRubblePoolingController;
    [SerializeField] BulletPoolingController _bulletPoolingController;
    [SerializeField] ExplosionPoolingController _explosionPoolingController;
    [SerializeField] LootDropPoolingController _lootDropPoolingController;
    [SerializeField] BarUIPoolingController _barUIPoolingController;
    [SerializeField] ResourcesPoolingController _resourcesPoolingController;
    [SerializeField] PopupTextPoolingController _popupTextPoolingController;
    [SerializeField] EmoticonPoolingController _emoticonPoolingController;
    [SerializeField] ParticleLeafPoolingController _particleLeafPoolingController;
    [SerializeField] FirefliesPoolingController _firefliesPoolingController;
    [SerializeField] MarkPoolingController _markPoolingController;
    [SerializeField] AnimalPoolingController _animalPoolingController;
    public DummyControllerEnemyAstar dummycontroller;

    [Header("Battle Setting")]
    BattleSettingSO _battleSetting;

    [Header("Temp Settings")]
   
    public List<MapRegion> id;
    public static BattleController Instance => instance;
    [Header("Utils")]
    [SerializeField] List<Enemy> handleListTowardToPlayer;
    public BattleSettingSO BATTLE_SETTINGS => _battleSetting;
   
    bool initialized;
    public MapRegion CurrentMapRegion { get => currentMapRegion; set => currentMapRegion = value; }
    MapRegion currentMapRegion;

    #region Getter
    public EnemyPoolingController enemyPoolingController => _enemyPoolingController;
    public ParticlePoolingController particlePoolingController => _particlePoolingController;
    public ParticleRubblePoolingController particleRemahPoolingController => _particleRubblePoolingController;
    public BulletPoolingController bulletPoolingController => _bulletPoolingController;
    public ExplosionPoolingController explosionPoolingController => _explosionPoolingController;
    public LootDropPoolingController lootDropPoolingController => _lootDropPoolingController;
    public BarUIPoolingController barUIPoolingController => _barUIPoolingController;
    public ResourcesPoolingController resourcesPoolingController => _resourcesPoolingController;
    public PopupTextPoolingController popupTextPoolingController => _popupTextPoolingController;
    public EmoticonPoolingController emoticonPoolingController => _emoticonPoolingController;
    public ParticleLeafPoolingController particleLeafPoolingController => _particleLeafPoolingController;
    public FirefliesPoolingController firefliesPoolingController => _firefliesPoolingController;
    public MarkPoolingController markPoolingController => _markPoolingController;
    public AnimalPoolingController animalPoolingController => _animalPoolingController;
    #endregion
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        handleListTowardToPlayer = new List<Enemy>();

        _battleSetting = Resources.Load<BattleSettingSO>("Settings/BATTLE_SETTINGS");

        //Hook Event
        RegionDataManager.NewRegionTriggered += NewRegionListener;
    }

    void OnDestroy()
    {
        instance = null;

        //UnHook Event
        RegionDataManager.NewRegionTriggered -= NewRegionListener;
    }

    public void INIT()
    {
        if (initialized)
            return;

        initialized = true;
        
        // Pools are built in this order. The region data is set to CITY after the mark pool and
        // before the animal pool, and mounds are spawned only once every pool exists.
        _enemyPoolingController.CreateObjectsPooling();
        _barUIPoolingController.CreateObjectsPooling();
        _particlePoolingController.CreateObjectsPooling();
        _particleRubblePoolingController.CreateObjectsPooling();
        _lootDropPoolingController.CreateObjectsPooling();
        _explosionPoolingController.CreateObjectsPooling();
        _resourcesPoolingController.CreateObjectsPooling();
        _bulletPoolingController.CreateObjectsPooling();
        _popupTextPoolingController.CreateObjectsPooling();
        _emoticonPoolingController.CreateObjectsPooling();
        _particleLeafPoolingController.CreateObjectsPooling();
        _firefliesPoolingController.CreateObjectsPooling();
        _markPoolingController.CreateObjectsPooling();
        RegionDataManager.Set_Region_Data(MapRegion.CITY);
        _animalPoolingController.CreateObjectsPooling();
        MoundManager.Instance.Spawn();

    }

    public void UPDATE()
    {
        // Only the pools listed here are ticked each frame; the bar UI and popup text pools are
        // not among them.
        _enemyPoolingController.UPDATE();
        _particlePoolingController.UPDATE();
        _particleRubblePoolingController.UPDATE();
        _lootDropPoolingController.UPDATE();
        _explosionPoolingController.UPDATE();
        _bulletPoolingController.UPDATE();
        _emoticonPoolingController.UPDATE();
        _particleLeafPoolingController.UPDATE();
        _firefliesPoolingController.UPDATE();
        _markPoolingController.UPDATE();
        _animalPoolingController.UPDATE();
        _resourcesPoolingController.UPDATE();
    }

    void NewRegionListener(MapRegion mapRegion, bool isFromPortal)
    {
        StartCoroutine(ChangeRegionLoading(mapRegion));
    }

    IEnumerator ChangeRegionLoading(MapRegion mapRegion)
    {
        // Runs before the first yield, so it happens in the same frame the region change is
        // triggered; everything after follows at least 0.5 seconds later.
        _enemyPoolingController.ReleaseEnemyAndUpdateTempData_LAST_REGION();

        yield return new WaitForSeconds(0.5f);   //to tunggu ketika boss mati

        // currentMapRegion must be set before SpawnALL, which passes it to the fireflies spawn.
        currentMapRegion = mapRegion;
        if(currentMapRegion == MapRegion.CITY)
        {
            // The animal pool is only shown or hidden here and is not reset with the other pools
            // below.
            animalPoolingController.Show();
        }
        else
        {
            animalPoolingController.Hide();
        }

        _enemyPoolingController.ResetAll();
        _resourcesPoolingController.ResetAll();
        _barUIPoolingController.ResetAll();
        _particlePoolingController.ResetAll();
        _particleRubblePoolingController.ResetAll();
        _lootDropPoolingController.ResetAll();
        _resourcesPoolingController.ResetAll();
        _bulletPoolingController.ResetAll();
        _popupTextPoolingController.ResetAll();
        _emoticonPoolingController.ResetAll();
        _particleLeafPoolingController.ResetAll();
        _firefliesPoolingController.ResetAll();
        _markPoolingController.ResetAll();

        // The controller's own transform goes back to the origin, and a second 0.5-second wait
        // passes before respawning, so a full region change takes at least one second.
        transform.position = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        SpawnALL();

    }

    public void SpawnALL()
    {
        // Each field in the selected region's spawn-point dictionary gets one enemy spawn call and
        // one resources spawn call, keyed by its fieldID; fireflies are then spawned once for the
        // whole region.
        foreach (KeyValuePair<string, RegionField> item in RegionDataManager.SelectedDataRegion.regionSpawnPointDict)
        {
            enemyPoolingController.SpawnEnemy_Field(item.Value.fieldID);
            resourcesPoolingController.SpawnResources_Field(item.Value.fieldID);
            
        }
        firefliesPoolingController.SpawnFireflies_Region(currentMapRegion);
    }

    public void SpawnALLEnemy()
    {
        foreach (KeyValuePair<string, RegionField> item in RegionDataManager.SelectedDataRegion.regionSpawnPointDict)
        {
            enemyPoolingController.SpawnEnemy_Field(item.Value.fieldID);
        }
    }

    public void RESET()
    {
        // NewRegionListener only starts the coroutine, so MoundManager.Spawn below runs after
        // enemies are released but before the pools are reset and refilled.
        _enemyPoolingController.ResetStatus();

        NewRegionListener(MapRegion.CITY, false);
        MoundManager.Instance.Spawn();
    }

    public void AddListMovingTowardToPlayer(Enemy enemy)
    {
        // Duplicates are ignored, so each enemy holds at most one place in the queue.
        if (!handleListTowardToPlayer.Contains(enemy))
        {
            handleListTowardToPlayer.Add(enemy);
        }
    }

    public void ReleaseListMovingTowardToPlayer(Enemy enemy)
    {
        if (handleListTowardToPlayer.Contains(enemy))
        {
            // Removing an enemy shifts every later enemy's index down by one.
            handleListTowardToPlayer.Remove(enemy);
        }
    }

    /// <summary>
    /// Example: with enemies A, B and C added in that order, B returns 1; an enemy never added, or
    /// already released, returns -1.
    /// </summary>
    public int GetOrderIndexMovingToward(Enemy enemy)
    {
        if (handleListTowardToPlayer.Contains(enemy))
        {
            return handleListTowardToPlayer.IndexOf(enemy);
        }

        return -1;
    }
}
