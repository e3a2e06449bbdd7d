/*
 * Pools bullet objects so shots reuse instances. CreateObjectsPooling fills unusedBullet with
 * totalPooling inactive copies of the bullet prefab. SpawnBullet initialises the first unused
 * bullet with a fresh copy of the matching BulletData and moves it into usedBullet, creating one
 * more bullet when the pool is empty. ResetUnusedObject and ResetAll move bullets back, renaming
 * and deactivating them, and UPDATE ticks only used bullets unless paused.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class BulletPoolingController : PoolingController, IUpdate
    {
        List<BulletObject> unusedBullet;
        List<BulletObject> usedBullet;

        public override void CreateObjectsPooling()
        {
            Init();
            for (int a = 0; a < totalPooling; a++)
            {
                CreateNew();
            }
        }

        private void CreateNew()
        {
            GameObject _gb = Instantiate<GameObject>(AssetsManager.Instance.GET_OBJECT_BATTLE("BulletPrefab"));
            _gb.name = StaticText.BULLET_NAME_UNUSED;
            _gb.transform.SetParent(objectsRoot);
            _gb.SetActive(false);
            // Gives each bullet a reference to this controller.
            _gb.GetComponent<BulletObject>().SetController(this);
            unusedBullet.Add(_gb.GetComponent<BulletObject>());
        }

        protected override void Init()
        {
            if (unusedBullet == null)
            {
                unusedBullet = new List<BulletObject>();
            }
            else
            {
                unusedBullet.Clear();
            }
            if (usedBullet == null)
            {
                usedBullet = new List<BulletObject>();
            }
            else
            {
                usedBullet.Clear();
            }
        }

        public override void ResetUnusedObject(object targetObject)
        {
            for (int a = 0; a < usedBullet.Count; a++)
            {
                // A reference comparison. An argument that is not a BulletObject becomes null
                // through the as cast.
                if (usedBullet[a] == (targetObject as BulletObject))
                {
                    usedBullet[a].gameObject.name = StaticText.BULLET_NAME_UNUSED;
                    usedBullet[a].gameObject.SetActive(false);
                    unusedBullet.Add(usedBullet[a]);
                    usedBullet.RemoveAt(a);
                }
            }
        }

        public override void ResetAll()
        {
            for(int a = 0; a < usedBullet.Count; a++)
            {
                usedBullet[a].gameObject.name = StaticText.BULLET_NAME_UNUSED;
                usedBullet[a].gameObject.SetActive(false);
                unusedBullet.Add(usedBullet[a]);
            }
            usedBullet.Clear();
        }

        public void UPDATE()
        {
            if (isPauseUpdate) { return; }

            for (int a = 0; a < usedBullet.Count; a++)
            {
                usedBullet[a].UPDATE();
            }
        }

        public bool SpawnBullet(CharacterIDEnum.CharacterType charType, GlobalEnum.BulletID particleID, 
                                        Vector3 spawnPos, GlobalEnum.Direction dir = GlobalEnum.Direction.None, Vector2 freeDir = default, bool colliderActived = true )
        {
            // The pool grows by one bullet on demand, so a spawn is never refused because the pool
            // is empty.
            if (unusedBullet.Count == 0)
            {
                CreateNew();
            }

            int arrayLength = unusedBullet.Count;
            // The loop body returns on its first pass, so the bullet taken is always the one at
            // index 0.
            for (int a = 0; a < arrayLength; a++)
            {
                unusedBullet[a].Init(charType, GetBulletData(particleID), spawnPos, dir, freeDir, colliderActived );
                // The name changes from the unused marker to the used marker plus the bullet id,
                // and ResetUnusedObject and ResetAll change it back.
                unusedBullet[a].name = StaticText.BULLET_NAME_USED + particleID.ToString();
                usedBullet.Add(unusedBullet[a]);
                unusedBullet.Remove(unusedBullet[a]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A linear search by id through the asset pool. It returns an instantiated copy, so
        /// changes to one bullet's data leave the pool entry untouched, and it returns null when no
        /// entry matches.
        /// </summary>
        public BulletData GetBulletData(GlobalEnum.BulletID id)
        {
            BulletData tmpData = null;
            for (int a = 0; a < AssetsManager.Instance.bulletDataPool.Count; a++)
            {
                if (AssetsManager.Instance.bulletDataPool[a].id == id)
                {
                    tmpData =Instantiate(AssetsManager.Instance.bulletDataPool[a]);
                    break;
                }
            }

            return tmpData;
        }
    }
}
