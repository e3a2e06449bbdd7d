/*
 * Pools item drop objects and scatters them around a position. SpawnLootDrop initialises the first
 * inactive instance with an item, the target position and one offset drawn at random from
 * offsetList, and SpawnRandomLootDrop rolls each entry of a loot table to decide whether to spawn
 * its amount. Active drops are updated each frame and can be picked at random, removed back to the
 * pool, or all reset together. Awake and CreateObjectsPooling must run before spawning, since they
 * create the working lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class LootDropPoolingController : PoolingController, IUpdate
    {
        List<LootDropObject> unusedLootDrop;
        List<LootDropObject> usedLootDrop;

        public List<Vector3> offsetList;
        /// <summary>
        /// Working copy of offsetList, refilled on every SpawnLootDrop call.
        /// </summary>
        List<Vector3> tempOffsetList;

        void Awake()
        {
            tempOffsetList = new List<Vector3>();
        }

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
            GameObject loot = AssetsManager.Instance.GET_OBJECT_BATTLE("LootDropPrefab");
            GameObject lootTemp = Instantiate(loot) as GameObject;
            lootTemp.name = StaticText.LOOTDROP_NAME_UNUSED;
            lootTemp.transform.SetParent(objectsRoot);
            lootTemp.SetActive(false);
            lootTemp.GetComponent<LootDropObject>().SetController(this);
            unusedLootDrop.Add(lootTemp.GetComponent<LootDropObject>());
        }

        protected override void Init()
        {
            if (unusedLootDrop == null)
            {
                unusedLootDrop = new List<LootDropObject>();
            }
            else
            {
                unusedLootDrop.Clear();
            }

            if (usedLootDrop == null)
            {
                usedLootDrop = new List<LootDropObject>();
            }
            else
            {
                usedLootDrop.Clear();
            }
        }

        /// <summary>
        /// Matches by reference, then renames, deactivates and returns the instance to the unused
        /// list.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < usedLootDrop.Count; i++)
            {
                if (usedLootDrop[i] == targetObject as LootDropObject)
                {
                    usedLootDrop[i].gameObject.name = StaticText.LOOTDROP_NAME_UNUSED;
                    usedLootDrop[i].gameObject.SetActive(false);
                    unusedLootDrop.Add(usedLootDrop[i]);
                    usedLootDrop.RemoveAt(i);
                }
            }
        }

        public override void ResetAll()
        {
            for (int i = 0; i < usedLootDrop.Count; i++)
            {
                usedLootDrop[i].gameObject.name = StaticText.LOOTDROP_NAME_UNUSED;
                usedLootDrop[i].gameObject.SetActive(false);
                unusedLootDrop.Add(usedLootDrop[i]);
            }
            usedLootDrop.Clear();
        }
        #endregion pooling

        #region update
        public void UPDATE()
        {
            if (isPauseUpdate) return;

            for (int i = 0; i < usedLootDrop.Count; i++)
            {
                usedLootDrop[i].UPDATE();
            }
        }
        #endregion update

        /// <summary>
        /// offsetList needs at least one entry. The copy is refilled on each call and only one
        /// offset is taken, so successive drops draw independently and may get the same offset.
        /// targetPos plus offset is passed apart from the random offset, and the last argument is a
        /// random integer from 40 to 79, since the upper bound is exclusive.
        /// </summary>
        public bool SpawnLootDrop(ItemEnum.ItemID itemID, Vector3 targetPos, Vector3 offset = default)
        {
            if (unusedLootDrop.Count == 0)
            {
                CreateNew();
            }

            tempOffsetList.Clear();
            for (int i = 0; i < offsetList.Count; i++)
            {
                tempOffsetList.Add(offsetList[i]);
            }

            for (int i = 0; i < unusedLootDrop.Count; i++)
            {
                int indexOffset = Random.Range(0, tempOffsetList.Count);
                Vector3 posOffset = tempOffsetList[indexOffset];
                tempOffsetList.RemoveAt(indexOffset);

                unusedLootDrop[i].Init(itemID, targetPos + offset, posOffset, Random.Range(40, 80));
                unusedLootDrop[i].gameObject.name = StaticText.LOOTDROP_NAME_USED + itemID.ToString();
                usedLootDrop.Add(unusedLootDrop[i]);
                unusedLootDrop.Remove(unusedLootDrop[i]);
                return true;
            }

            return false;

        }

        /// <summary>
        /// Each loot entry is rolled independently; on success its item is spawned Amount times at
        /// the same position. A null list does nothing.
        /// </summary>
        public void SpawnRandomLootDrop(List<LootChance> loots, Vector3 targetPos, Vector3 offset = default)
        {
            if (loots != null)
            {
                for (int i = 0; i < loots.Count; i++)
                {
                    if (TryChance(loots[i].Chance))
                    {
                        for (int j = 0; j < loots[i].Amount; j++)
                        {
                            SpawnLootDrop(loots[i].ItemID, targetPos, offset);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// successRate is a percentage clamped to 0–100 and scaled to hundredths: 25 becomes 2500,
        /// and 12.345 truncates to 1234. The roll is an integer from 0 to 10000 inclusive, so 25
        /// succeeds for 2501 of the 10001 outcomes.
        /// </summary>
        bool TryChance(float successRate)
        {
            int random = (int)(Mathf.Clamp(successRate, 0, 100f) * 100f);
            return Random.Range(0, 10000 + 1) <= random;
        }

        /// <summary>
        /// Returns an active drop chosen uniformly, or null when none is active.
        /// </summary>
        public LootDropObject GetRandomLootDrop()
        {
            if(usedLootDrop.Count > 0)
            {
                return usedLootDrop[Random.Range(0, usedLootDrop.Count)];
            }
            return null;
        }

        public bool IsHaveALoots()
        {
            return usedLootDrop.Count > 0;
        }

        /// <summary>
        /// Renames an active drop and moves it back to the unused list, returning true; the
        /// GameObject's active state is left unchanged.
        /// </summary>
        public bool RemoveLoot(LootDropObject loot)
        {
            if (usedLootDrop.Contains(loot))
            {
                loot.gameObject.name = StaticText.LOOTDROP_NAME_UNUSED;
                unusedLootDrop.Add(loot);
                usedLootDrop.Remove(loot);
                return true;
            }

            return false;
        }

        public void ResetOnDayStart()
        {

        }
    }
}
