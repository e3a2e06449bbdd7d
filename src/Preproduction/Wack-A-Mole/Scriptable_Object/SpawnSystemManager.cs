/*
 * Runs a whack-a-mole spawn loop over a fixed set of spawner spots and a pool of eight reusable
 * moles. Init must run first: it marks every spot available, creates the inactive pool and draws
 * the first spawn delay. Each SPAWN call accumulates unscaled time, and when the delay passes it
 * fills a random free spot with a pooled mole and the next queued ID. UPDATE returns emptied spots
 * to the available list, updates occupied spots, and raises OnMoleDeactive whenever no pooled mole
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnSystemManager : MonoBehaviour
{

    [SerializeField] private List<MoleSpawnerSpot> spawnerSpots;
    private List<MoleID> moleListID = new List<MoleID>();
    private MoleID tempMoleID;

    [SerializeField] private Mole molePrefab;
    [SerializeField] private Transform moleContainer;

    [SerializeField] private List<Mole> moleList = new List<Mole>();
    private float badMoleAppearTime, goodMoleAppearTime, normalAppearTime;
    private int counterMoleID;


    [Header("Spawn Rate")]
    [SerializeField] private Vector2 spawnRates;
    private float spawnRate;
    private float spawnElapsed;


    /// <summary>
    /// Spots move between these two lists: SpawnMole moves a spot to unavailable when it fills it,
    /// and UpdateSpot moves it back once its Mole is null.
    /// </summary>
    private List<MoleSpawnerSpot> moleSpawnerSpots_Available = new List<MoleSpawnerSpot>();
    private List<MoleSpawnerSpot> moleSpawnerSpots_Unavailable = new List<MoleSpawnerSpot>();



    [Header("Event Handler")]
    public System.EventHandler OnSpawnComplete;
    public System.EventHandler OnMoleDeactive;
    public System.EventHandler OnSpawnAgain;


    public void Init()
    {
        moleSpawnerSpots_Available.Clear();
        moleSpawnerSpots_Unavailable.Clear();
        for (int i = 0; i < spawnerSpots.Count; i++)
        {
            spawnerSpots[i].Init();
            moleSpawnerSpots_Available.Add(spawnerSpots[i]);
        }
        // The pool size is fixed at eight, so at most eight moles can be active at once.
        for (int i = 0; i < 8; i++)
        {
            Mole mole = Instantiate(molePrefab, moleContainer);
            mole.gameObject.SetActive(false);
            moleList.Add(mole);
        }

        spawnElapsed = 0;
        // Delay is uniform between the x and y of spawnRates, e.g. (1, 3) can give 2.4 seconds.
        spawnRate = Random.Range(spawnRates.x, spawnRates.y);
    }


    //Get and Set
    private Mole GetMoleFromPool
    {
        get
        {
            // Stays null when all pooled moles are active, so a caller can receive null.
            Mole tempMole = null;
            for (int i = 0; i < moleList.Count; i++)
            {
                if (moleList[i].gameObject.activeInHierarchy == false)
                {
                    tempMole = moleList[i];
                    break;
                }
            }
            return tempMole;
        }
    }

    private bool GetMoleActive
    {
        get
        {
            // Starts true, so an empty pool counts as active; otherwise the result is true if any
            // mole is active and false if none are.
            bool b = true;
            for (int i = 0; i < moleList.Count; i++)
            {
                if (moleList[i].gameObject.activeInHierarchy)
                {
                    b = true;
                    break;
                }
                b = false;
            }
            return b;
        }
    }


    public void UPDATE()
    {
        CheckMoleIsActive();
        UpdateSpot();
    }

    public void SPAWN()
    {
        SpawnMole();
    }

    private void SpawnMole()
    {
        // Unscaled time keeps spawning going even when Time.timeScale is zero.
        spawnElapsed += Time.unscaledDeltaTime;
        if (spawnElapsed >= spawnRate)
        {
            // With no available spots, Random.Range(0, 0) returns 0, and the count check below
            // skips the spawn.
            int index = Random.Range(0, moleSpawnerSpots_Available.Count);

            if (moleSpawnerSpots_Available.Count > 0)
            {
                // If the chosen spot already holds a mole, the timer is not reset, so the next
                // call picks again at once.
                if (moleSpawnerSpots_Available[index].Mole == null)
                {
                    GetMoleID();
                    Mole mole = GetMoleFromPool;
                    // GetMoleID must run first, because the appear time is chosen from the ID it
                    // sets.
                    moleSpawnerSpots_Available[index].appearTime = GetTimeToSpawnAgain();
                    moleSpawnerSpots_Available[index].AddMoleToSpawnerSpot(mole, tempMoleID);
                    moleSpawnerSpots_Unavailable.Add(moleSpawnerSpots_Available[index]);
                    moleSpawnerSpots_Available.RemoveAt(index);
                    spawnRate = Random.Range(spawnRates.x, spawnRates.y);
                    spawnElapsed = 0;
                }
            }
        }
    }

    private void UpdateSpot()
    {
        for (int i = 0; i < spawnerSpots.Count; i++)
        {
            if (spawnerSpots[i].Mole == null)
            {
                // Only spots that are not already in the available list are re-added, which keeps
                // that list free of duplicates.
                if (!moleSpawnerSpots_Available.Contains(spawnerSpots[i]))
                {
                    moleSpawnerSpots_Available.Add(spawnerSpots[i]);
                    moleSpawnerSpots_Unavailable.Remove(spawnerSpots[i]);
                }
            }
            if (!(spawnerSpots[i].Mole == null))
            {
                spawnerSpots[i].UPDATE();
            }
        }
    }

    private void CheckMoleIsActive()
    {
        if (GetMoleActive == false)
        {
            // Fires on every UPDATE call for as long as no pooled mole is active, not just once.
            OnMoleDeactive?.Invoke(this, System.EventArgs.Empty);
        }
    }

    public MoleSpawnerSpot GetSpawnSpot(GlobalEnum.Direction _dir)
    {
        // Needs at least four spots; any other direction value falls back to spot 0.
        MoleSpawnerSpot tempSpawnerSpot = spawnerSpots[0];
        switch (_dir)
        {
            case GlobalEnum.Direction.Top:
                tempSpawnerSpot = spawnerSpots[0];
                break;
            case GlobalEnum.Direction.Left:
                tempSpawnerSpot = spawnerSpots[1];
                break;
            case GlobalEnum.Direction.Bottom:
                tempSpawnerSpot = spawnerSpots[2];
                break;
            case GlobalEnum.Direction.Right:
                tempSpawnerSpot = spawnerSpots[3];
                break;
            default:
                break;
        }
        return tempSpawnerSpot;
    }

    public MoleSpawnerSpot SpawnerSpot(int index)
    {
        return spawnerSpots[index];
    }

    public List<MoleSpawnerSpot> SpawnerSpots { get { return spawnerSpots; } }
    public MoleID MoleID { get { return tempMoleID; } }
    public int CounterMoleID { get { return counterMoleID; } set { counterMoleID = value; } }
    public List<MoleSpawnerSpot> MoleSpawnerSpot_Available { get { return moleSpawnerSpots_Available; } }
    public List<MoleSpawnerSpot> MoleSpawnerSpot_Unavailable { get { return moleSpawnerSpots_Unavailable; } }

    public void AddMoleList(List<MoleID> _moleList)
    {
        // Stores the caller's list reference, so later changes to that list are seen here.
        moleListID = _moleList;
    }

    public void AssignAppearTimeMole(float _normalAppearTime, float _goodMoleAppearTime, float _badMoleAppearTime)
    {
        normalAppearTime = _normalAppearTime;
        badMoleAppearTime = _badMoleAppearTime;
        goodMoleAppearTime = _goodMoleAppearTime;
    }

    public void GetMoleID()
    {
        // Once every queued ID has been used, the ID becomes NONE and OnSpawnComplete is not
        // raised; before that, it is raised once for each ID taken.
        tempMoleID = MoleID.NONE;
        if (counterMoleID < moleListID.Count)
        {
            tempMoleID = moleListID[counterMoleID];
            counterMoleID++;
            OnSpawnComplete?.Invoke(this, System.EventArgs.Empty);
        }
    }

    public float GetTimeToSpawnAgain()
    {
        switch (tempMoleID)
        {
            case MoleID.GOOD:
                return goodMoleAppearTime;
            case MoleID.NORMAL:
                return normalAppearTime;
            case MoleID.BAD:
                return badMoleAppearTime;
        }
        // NONE and any other unlisted ID give an appear time of 0.
        return 0;
    }
}
