/*
 * Pools leaf particle objects built from ParticleLeafPrefab, using the same unused and used lists
 * as the other battle pools. Spawning is keyed by a ResourcesData: its resourcesID selects the
 * ParticleLeafData, and its color and a caller-supplied parent transform are passed to the
 * particle's Init. Because of that parent, returning an object also puts it back under
 * objectsRoot. UPDATE removes used entries that compare equal to null (in Unity this includes
 * destroyed objects) instead of ticking them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class ParticleLeafPoolingController : PoolingController, IUpdate
    {
        private List<ParticleLeafObject> unusedParticle;
        private List<ParticleLeafObject> usedParticle;

        public override void CreateObjectsPooling()
        {
            this.Init();
            for (int i = 0; i < this.totalPooling; i++)
            {
                this.CreateNew();
            }
        }

        /// <summary>
        /// Each new particle starts hidden under objectsRoot, is linked to this controller and is
        /// added to the free list.
        /// </summary>
        private void CreateNew()
        {
            GameObject newParticle;
            newParticle = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("ParticleLeafPrefab"));
            newParticle.name = StaticText.PARTICLE_NAME_UNUSED;
            newParticle.transform.SetParent(this.objectsRoot);
            newParticle.SetActive(false);
            newParticle.GetComponent<ParticleLeafObject>().SetController(this);
            this.unusedParticle.Add(newParticle.GetComponent<ParticleLeafObject>());
        }

        protected override void Init()
        {
            if (this.unusedParticle == null)
            {
                this.unusedParticle = new List<ParticleLeafObject>();
            }
            else
            {
                this.unusedParticle.Clear();
            }

            if (this.usedParticle == null)
            {
                this.usedParticle = new List<ParticleLeafObject>();
            }
            else
            {
                this.usedParticle.Clear();
            }
        }

        /// <summary>
        /// Hides the matching used particle, renames it and returns it to the free list. A target
        /// of another type casts to null and matches nothing.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                if (this.usedParticle[i] == (targetObject as ParticleLeafObject))
                {
                    this.usedParticle[i].gameObject.name = StaticText.PARTICLE_NAME_UNUSED;
                    this.usedParticle[i].gameObject.SetActive(false);
                    // SpawnParticle gives Init a caller's parent transform, so this re-parenting
                    // puts a returned particle back under the pool root.
                    this.usedParticle[i].transform.SetParent(this.objectsRoot);
                    this.unusedParticle.Add(this.usedParticle[i]);
                    this.usedParticle.RemoveAt(i);
                }
            }
        }

        public override void ResetAll()
        {
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                this.usedParticle[i].gameObject.name = StaticText.PARTICLE_NAME_UNUSED;
                this.usedParticle[i].gameObject.SetActive(false);
                // Same re-parenting as for a single return, applied to every particle still in use
                // before the used list is emptied.
                this.usedParticle[i].transform.SetParent(this.objectsRoot);
                this.unusedParticle.Add(this.usedParticle[i]);
            }
            this.usedParticle.Clear();
        }

        public void UPDATE()
        {
            if (isPauseUpdate == true)
            {
                return;
            }

            // Stepping i back after RemoveAt keeps the loop on the element that slid into slot i.
            // For example, with [a, null, b], removing index 1 and decrementing to 0 means the
            // next pass visits b at index 1.
            for (int i = 0; i < this.usedParticle.Count; ++i)
            {
                if (this.usedParticle[i] == null)
                {
                    this.usedParticle.RemoveAt(i);
                    --i;
                    continue;
                }
                this.usedParticle[i].UPDATE();
            }
        }

        /// <summary>
        /// Looks up the data first and returns false without touching the pool when no entry exists
        /// for resourcesData.resourcesID. Otherwise it takes the first free object, creating one if
        /// the list is empty. Unlike the other pools, it activates the object here after Init.
        /// </summary>
        public bool SpawnParticle(ResourcesData resourcesData, Transform parent, Vector3 offset)
        {
            ParticleLeafData theData = GetParticleData(resourcesData);
            if (theData == null)
            {
                return false;
            }

            if (this.unusedParticle.Count == 0)
            {
                this.CreateNew();
            }

            for (int i = 0; i < this.unusedParticle.Count; i++)
            {
                this.unusedParticle[i].Init(theData, parent, offset, resourcesData.color);
                // The name combines PARTICLE_NAME_USED, the text " LEAF " and the resource ID
                // name.
                this.unusedParticle[i].name = StaticText.PARTICLE_NAME_USED +" LEAF " + resourcesData.resourcesID.ToString();
                this.unusedParticle[i].gameObject.SetActive(true);
                this.usedParticle.Add(this.unusedParticle[i]);
                this.unusedParticle.Remove(this.unusedParticle[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry in particleLeafPool whose id equals resourcesData.resourcesID,
        /// or null if none does. resourcesData is read inside the loop, so it must be non-null
        /// whenever the pool has entries.
        /// </summary>
        public ParticleLeafData GetParticleData(ResourcesData resourcesData)
        {
            ParticleLeafData data = null;
            for (int i = 0; i < AssetsManager.Instance.particleLeafPool.Count; i++)
            {
                if (AssetsManager.Instance.particleLeafPool[i].id == resourcesData.resourcesID)
                {
                    data = AssetsManager.Instance.particleLeafPool[i];
                    break;
                }
            }
            return data;
        }
    }
}
