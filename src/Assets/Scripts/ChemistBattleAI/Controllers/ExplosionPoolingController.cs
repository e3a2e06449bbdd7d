/*
 * Pools explosion effect instances, moving them between an inactive list and an active list and
 * updating the active ones each frame. SpawnExplosion takes the first inactive instance, growing
 * the pool by one when none is left, and initialises it with the data looked up by ExplosionID;
 * ResetUnusedObject and ResetAll send instances back. CreateObjectsPooling must run first, since
 * it creates the lists.
 */
using System.Collections.Generic;
using UnityEngine;
using CharacterIDEnum;
using GlobalEnum;

namespace ChemistBattleAI
{
    public class ExplosionPoolingController : PoolingController, IUpdate
    {
        List<ExplosionObject> unusedExplosion;
        List<ExplosionObject> usedExplosion;

        public override void CreateObjectsPooling()
        {
            Init();
            for (int i = 0; i < totalPooling; i++)
            {
                CreateNew();
            }
        }

        #region pooling
        /// <summary>
        /// Each instance starts inactive under objectsRoot and receives a reference to this
        /// controller.
        /// </summary>
        void CreateNew()
        {
            GameObject fireflies = AssetsManager.Instance.GET_OBJECT_BATTLE("ExplosionPrefab");
            GameObject firefliesTemp = Instantiate(fireflies) as GameObject;
            firefliesTemp.name = StaticText.EXPLOSION_NAME_UNUSED;
            firefliesTemp.transform.SetParent(objectsRoot);
            firefliesTemp.SetActive(false);
            firefliesTemp.GetComponent<ExplosionObject>().SetController(this);
            unusedExplosion.Add(firefliesTemp.GetComponent<ExplosionObject>());
        }

        protected override void Init()
        {
            if (unusedExplosion == null)
            {
                unusedExplosion = new List<ExplosionObject>();
            }
            else
            {
                unusedExplosion.Clear();
            }

            if (usedExplosion == null)
            {
                usedExplosion = new List<ExplosionObject>();
            }
            else
            {
                usedExplosion.Clear();
            }
        }

        /// <summary>
        /// Matches by reference, then renames, deactivates and moves the instance back to the
        /// unused list.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < usedExplosion.Count; i++)
            {
                if (usedExplosion[i] == targetObject as ExplosionObject)
                {
                    usedExplosion[i].gameObject.name = StaticText.EXPLOSION_NAME_UNUSED;
                    usedExplosion[i].gameObject.SetActive(false);
                    unusedExplosion.Add(usedExplosion[i]);
                    usedExplosion.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Moves every active instance back in one pass and clears the active list afterwards, so
        /// no index shifting happens during the loop.
        /// </summary>
        public override void ResetAll()
        {
            for (int i = 0; i < usedExplosion.Count; i++)
            {
                usedExplosion[i].gameObject.name = StaticText.EXPLOSION_NAME_UNUSED;
                usedExplosion[i].gameObject.SetActive(false);
                unusedExplosion.Add(usedExplosion[i]);
            }
            usedExplosion.Clear();
        }
        #endregion pooling

        #region update
        /// <summary>
        /// Skipped entirely while paused.
        /// </summary>
        public void UPDATE()
        {
            if (isPauseUpdate) return;

            for (int i = 0; i < usedExplosion.Count; i++)
            {
                usedExplosion[i].UPDATE();
            }
        }
        #endregion update

        /// <summary>
        /// Returns true once an instance is initialised and moved to the active list; the loop body
        /// runs at most once. An ExplosionID without data reaches Init as null.
        /// </summary>
        public bool SpawnExplosion(CharacterType charType, ExplosionID explosionID, Vector3 spawnPos)
        {
            if (unusedExplosion.Count == 0)
            {
                CreateNew();
            }

            for (int i = 0; i < unusedExplosion.Count; i++)
            {
                unusedExplosion[i].Init(charType, GetExplosionData(explosionID), spawnPos);
                unusedExplosion[i].gameObject.name = StaticText.EXPLOSION_NAME_USED + explosionID.ToString();
                usedExplosion.Add(unusedExplosion[i]);
                unusedExplosion.Remove(unusedExplosion[i]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search through explosionDataPool for the first matching id; null if there is
        /// none.
        /// </summary>
        public ExplosionData GetExplosionData(ExplosionID id)
        {
            ExplosionData explosionM = null;
            for (int i = 0; i < AssetsManager.Instance.explosionDataPool.Count; i++)
            {
                if (AssetsManager.Instance.explosionDataPool[i].id == id)
                {
                    explosionM = AssetsManager.Instance.explosionDataPool[i];
                    break;
                }
            }

            return explosionM;
        }
    }
}
