/*
 * Pools fireflies effects and places them at positions configured per map region.
 * SpawnFireflies_Region walks the serialized position dictionary for the chosen region and calls
 * SpawnFireflies for each point, which skips points already held by an active instance and
 * otherwise initialises an inactive instance with randomly chosen data for that region. Active
 * instances are updated each frame until ResetUnusedObject or ResetAll resets, deactivates and
 * returns them.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

namespace ChemistBattleAI
{
    public class FirefliesPoolingController : PoolingController, IUpdate
    {
        /// <summary>
        /// Serialized spawn positions per region, read by SpawnFireflies_Region.
        /// </summary>
        [SerializeField]
        FireFlightSpawnPointDict fireFlightSpawnPointDict;
        /// <summary>
        /// Serialized lists of fireflies data per region; GetFirefliesData picks one entry at
        /// random.
        /// </summary>
        [SerializeField]
        FireFlightSpawnDataDict firefliesDataDict;

        List<FirefliesObject> unusedFireflies;
        List<FirefliesObject> usedFireflies;

        public override void CreateObjectsPooling()
        {
            Init();
            for (int i = 0; i < totalPooling; i++)
            {
                CreateNew();
            }
        }

        #region pooling
        void CreateNew()
        {
            GameObject fireflies = AssetsManager.Instance.GET_OBJECT_BATTLE("FirefliesPrefab");
            GameObject firefliesTemp = Instantiate(fireflies) as GameObject;
            firefliesTemp.name = "Fireflies";
            firefliesTemp.transform.SetParent(objectsRoot);
            firefliesTemp.SetActive(false);
            firefliesTemp.GetComponent<FirefliesObject>().SetController(this);
            unusedFireflies.Add(firefliesTemp.GetComponent<FirefliesObject>());
        }

        protected override void Init()
        {
            if (unusedFireflies == null)
            {
                unusedFireflies = new List<FirefliesObject>();
            }
            else
            {
                unusedFireflies.Clear();
            }

            if (usedFireflies == null)
            {
                usedFireflies = new List<FirefliesObject>();
            }
            else
            {
                usedFireflies.Clear();
            }


        }
        #endregion pooling

        #region update
        public void UPDATE()
        {
            if (isPauseUpdate) return;

            for (int i = 0; i < usedFireflies.Count; i++)
            {
                usedFireflies[i].UPDATE();
            }

        }
        #endregion update

        #region pooling
        /// <summary>
        /// Calls Reset on the instance before deactivating it, so it goes back to the pool cleared.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < usedFireflies.Count; i++)
            {
                if (usedFireflies[i] == targetObject as FirefliesObject)
                {
                    usedFireflies[i].Reset();
                    usedFireflies[i].gameObject.SetActive(false);
                    unusedFireflies.Add(usedFireflies[i]);
                    usedFireflies.RemoveAt(i);
                }
            }
        }

        public override void ResetAll()
        {
            for (int i = 0; i < usedFireflies.Count; i++)
            {
                usedFireflies[i].Reset();
                usedFireflies[i].gameObject.SetActive(false);
                unusedFireflies.Add(usedFireflies[i]);
            }
            usedFireflies.Clear();
        }
        #endregion pooling

        /// <summary>
        /// Scans every dictionary entry and compares keys, so a region missing from the dictionary
        /// spawns nothing.
        /// </summary>
        public void SpawnFireflies_Region(MapRegion selectedRegion)
        {
            foreach (var position in fireFlightSpawnPointDict)
            {
                if (position.Key == selectedRegion)
                {
                    for (int i = 0; i < position.Value.POSITIONS.Count; i++)
                    {
                        SpawnFireflies(position.Value.POSITIONS[i], position.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when an active instance's local position already equals targetPos, using
        /// Unity's Vector3 equality, which treats nearly equal vectors as equal. Otherwise grows
        /// the pool if needed, initialises the first unused instance and returns true.
        /// </summary>
        public bool SpawnFireflies(Vector3 targetPos, MapRegion region)
        {
            for (int i = 0; i < usedFireflies.Count; i++)
            {
                if (usedFireflies[i].transform.localPosition == targetPos)
                {
                    return false;
                }
            }

            if (unusedFireflies.Count == 0)
            {
                CreateNew();
            }

            for (int i = 0; i < unusedFireflies.Count; i++)
            {
                unusedFireflies[i].Init(GetFirefliesData(region), targetPos);
                usedFireflies.Add(unusedFireflies[i]);
                unusedFireflies.Remove(unusedFireflies[i]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so every entry of the region's list can
        /// be chosen; the list must not be empty. Returns null when the region has no entry.
        /// </summary>
        public FirefliesData GetFirefliesData(MapRegion region)
        {
            foreach (var listData in firefliesDataDict)
            {
                if (listData.Key == region)
                {
                    return listData.Value.firefliesDataList[Random.Range(0, listData.Value.firefliesDataList.Count)];
                }
            }
            return null;
        }
    }
}
