/*
 * Spawns and drives the extra body parts of boss enemies, reacting to the enemy pool's EnemySpawn
 * event rather than pooling anything itself. Caterpillar bosses get a chain of CaterpillarNail
 * segments, while Drosera and Cyclops bosses get a right and left nail pair; each part is
 * instantiated fresh from its prefab and initialised with the boss and objectsRoot. UPDATE ticks
 * only the Drosera and Cyclops pairs, and ResetAll destroys every spawned part.
 * CreateObjectsPooling must be called while BattleController.Instance exists, because Init
 * subscribes to that controller's enemy pool.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using MonsterEnum;
using UnityEngine;
public class EnemySubPoolingController : PoolingController, IUpdate { [Header("Caterpillar")]
    [SerializeField] public int totalCaterpillarNails;
    [SerializeField] public CaterpillarNail caterpillarNails;
    [SerializeField] public List<Vector3> presetCaterpillarPos_1;
    DroseraNail RnailDrosera;
    DroseraNail LnailDrosera;
    [Header("Drosera")]
    [SerializeField] public DroseraNail droseraRightNail;
    [SerializeField] public DroseraNail droseraLeftNail;
    [Header("Cyclops")]
    [SerializeField] public CyclopsNail cyclopsRightNail;
    [SerializeField] public CyclopsNail cyclopsLeftNail;

    bool isDroseraActive;
    CyclopsNail RnailCyclops;
    CyclopsNail LnailCyclops;
    bool isCyclopsActive;
    /// <summary>
    /// Holds every caterpillar segment made, across all bosses, so ResetAll can destroy them.
    /// </summary>
    List<CaterpillarNail> spawnedCaterpillarNails = new List<CaterpillarNail>();

    public override void CreateObjectsPooling()
    {
        Init();
    }

    void OnDestroy()
    {
        if (BattleController.Instance != null)
        {
            BattleController.Instance.enemyPoolingController.EnemySpawn -= EnemyPoolingController_EnemySpawn;
        }
    }

    protected override void Init()
    {
        //event handler
        BattleController.Instance.enemyPoolingController.EnemySpawn += EnemyPoolingController_EnemySpawn;

        isDroseraActive = false;
        isCyclopsActive = false;

    }

    /// <summary>
    /// Any monster id not listed falls through to default and gets no parts.
    /// </summary>
    private void EnemyPoolingController_EnemySpawn(Enemy obj)
    {
        switch (obj.GetID)
        {
            case MonsterID.BOSS_CATERPILLAR:
            case MonsterID.BOSS_CATERPILLAR_1:
                {
                    //NailSpawn
                    SpawnCaterpillar(obj);
                    break;
                }
            case MonsterID.BOSS_DROSERA:
                {
                    //NailSpawn
                    SpawnDrosera(obj);
                    break;
                }
            case MonsterID.BOSS_CYCLOPS:
                {
                    //NailSpawn
                    SpawnCyclops(obj);
                    break;
                }
            default:
                break;
        }
    }

    void SpawnCaterpillar(Enemy obj)
    {
        CaterpillarController temp = obj.gameObject.GetComponent<CaterpillarController>();
        // An existing CaterpillarController on the enemy is reused, reset and given an empty nails
        // list before new segments are added.
        if (temp == null)
            temp = obj.gameObject.AddComponent<CaterpillarController>();
        temp.Reset();
        temp.nails.Clear();

        List<GameObject> BodyCaterpillar_GameObject = new List<GameObject>();
        BodyCaterpillar_GameObject.Add(obj.gameObject);

        for (int i = 0; i < totalCaterpillarNails; i++)
        {
            GameObject tempGameObject = Instantiate(caterpillarNails.gameObject, obj.POSITION + new Vector3(100f,100f,-10f), obj.transform.rotation);

            BodyCaterpillar_GameObject.Add(tempGameObject);

            CaterpillarNail temp2 = tempGameObject.GetComponent<CaterpillarNail>();
            // Each segment is linked to the object before it, since index 0 of
            // BodyCaterpillar_GameObject is the boss. With totalCaterpillarNails = 3, segment 1
            // follows the boss, segment 2 follows segment 1, and segment 3 follows segment 2 and
            // is flagged as the last.
            temp2.Init(obj, i == totalCaterpillarNails - 1, BodyCaterpillar_GameObject[i], i + 1, objectsRoot);
            temp.nails.Add(temp2);
            spawnedCaterpillarNails.Add(temp2);
        }
    }

    void SpawnDrosera(Enemy obj)
    {
        // The Drosera pair starts 75 units to either side of the boss and 100 units below it; the
        // fields keep only the latest pair, so a second Drosera spawn replaces the references to
        // the first.
        GameObject tempGameObject1 = Instantiate(droseraRightNail.gameObject, obj.POSITION + new Vector3(75f,-100f,-4.9f), obj.transform.rotation);
        GameObject tempGameObject2 = Instantiate(droseraLeftNail.gameObject, obj.POSITION + new Vector3(-75f,-100f,-4.9f), obj.transform.rotation);

        RnailDrosera = tempGameObject1.GetComponent<DroseraNail>();
        LnailDrosera = tempGameObject2.GetComponent<DroseraNail>();
        RnailDrosera.Init(obj, objectsRoot);
        LnailDrosera.Init(obj, objectsRoot);
        isDroseraActive = true;
    }

    void SpawnCyclops(Enemy obj)
    {
        GameObject tempGameObject1 = Instantiate(cyclopsRightNail.gameObject, obj.POSITION + new Vector3(0,0,0), obj.transform.rotation);
        GameObject tempGameObject2 = Instantiate(cyclopsLeftNail.gameObject, obj.POSITION + new Vector3(0,0,0), obj.transform.rotation);
        RnailCyclops = tempGameObject1.GetComponent<CyclopsNail>();
        LnailCyclops = tempGameObject2.GetComponent<CyclopsNail>();
        RnailCyclops.Init(obj, objectsRoot);
        LnailCyclops.Init(obj, objectsRoot);
        isCyclopsActive = true;
    }

    public void UPDATE()
    {
        if (isPauseUpdate)
            return;

        if(isDroseraActive)
        {
            RnailDrosera.UPDATE();
            LnailDrosera.UPDATE();
        }
        if(isCyclopsActive)
        {
            RnailCyclops.UPDATE();
            LnailCyclops.UPDATE();
        }
    }

    public override void ResetUnusedObject(object targetObject)
    {

    }

    public override void ResetAll()
    {
        // The right nail is checked on behalf of its pair, since the spawn methods set both
        // together; Unity treats a destroyed object as null, so a later ResetAll skips a pair
        // already destroyed.
        if(RnailDrosera != null)
        {
            Destroy(RnailDrosera.gameObject);
            Destroy(LnailDrosera.gameObject);
        }
        if(RnailCyclops != null)
        {
            Destroy(RnailCyclops.gameObject);
            Destroy(LnailCyclops.gameObject);
        }
        foreach (CaterpillarNail nail in spawnedCaterpillarNails)
        {
            // Null entries are skipped, which covers segments already destroyed elsewhere.
            if (nail != null)
                Destroy(nail.gameObject);
        }
        spawnedCaterpillarNails.Clear();
        isDroseraActive = false;
        isCyclopsActive = false;
    }
}
