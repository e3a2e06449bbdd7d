/*
 * Pools rubble particle objects built from the ParticleRemahPrefab asset, keeping free objects in
 * one list and active ones in another. CreateObjectsPooling sets up both lists and builds
 * totalPooling hidden objects. SpawnParticle gives the first free object its ParticleRubbleData,
 * position, offset and height, then moves it to the used list, adding one object if none is free.
 * ResetUnusedObject and ResetAll hide objects and move them back, and UPDATE ticks the used ones
 * unless isPauseUpdate is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class ParticleRubblePoolingController : PoolingController, IUpdate
    {
        private List<ParticleRubbleObject> unusedParticle;
        private List<ParticleRubbleObject> usedParticle;

        public override void CreateObjectsPooling()
        {
            this.Init();
            for (int i = 0; i < this.totalPooling; i++)
            {
                this.CreateNew();
            }
        }

        /// <summary>
        /// Each new object is named as unused, parented to objectsRoot, hidden, linked to this
        /// controller and stored as free.
        /// </summary>
        private void CreateNew()
        {
            GameObject newParticle;
            newParticle = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("ParticleRemahPrefab"));
            newParticle.name = StaticText.PARTICLE_NAME_UNUSED;
            newParticle.transform.SetParent(this.objectsRoot);
            newParticle.SetActive(false);
            newParticle.GetComponent<ParticleRubbleObject>().SetController(this);
            this.unusedParticle.Add(newParticle.GetComponent<ParticleRubbleObject>());
        }

        protected override void Init()
        {
            if (this.unusedParticle == null)
            {
                this.unusedParticle = new List<ParticleRubbleObject>();
            }
            else
            {
                this.unusedParticle.Clear();
            }

            if (this.usedParticle == null)
            {
                this.usedParticle = new List<ParticleRubbleObject>();
            }
            else
            {
                this.usedParticle.Clear();
            }
        }

        /// <summary>
        /// Hides and renames the used entry that matches the target by reference, then moves it to
        /// the free list. A target that is not in use leaves both lists unchanged.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                if (this.usedParticle[i] == (targetObject as ParticleRubbleObject))
                {
                    this.usedParticle[i].gameObject.name = StaticText.PARTICLE_NAME_UNUSED;
                    this.usedParticle[i].gameObject.SetActive(false);
                    this.unusedParticle.Add(this.usedParticle[i]);
                    this.usedParticle.RemoveAt(i);
                }
            }
        }

        public override void ResetAll()
        {
            // Returns every used object; the used list is cleared only after the loop, so the
            // indices stay stable while it runs.
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                this.usedParticle[i].gameObject.name = StaticText.PARTICLE_NAME_UNUSED;
                this.usedParticle[i].gameObject.SetActive(false);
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

            // Ticks each used rubble particle in list order.
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                this.usedParticle[i].UPDATE();
            }
        }

        /// <summary>
        /// height is passed to Init unchanged. The data lookup gives null for an ID missing from
        /// particleRubbleDataPool, and that null also reaches Init.
        /// </summary>
        public bool SpawnParticle(GlobalEnum.ParticleRubbleID particleID, Vector3 targetPos, Vector3 offset,float height )
        {
            if (this.unusedParticle.Count == 0)
            {
                this.CreateNew();
            }

            for (int i = 0; i < this.unusedParticle.Count; i++)
            {
                this.unusedParticle[i].Init(GetParticleData(particleID), targetPos,offset,height);
                this.unusedParticle[i].name = StaticText.PARTICLE_NAME_USED + particleID.ToString();
                this.usedParticle.Add(this.unusedParticle[i]);
                this.unusedParticle.Remove(this.unusedParticle[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry in particleRubbleDataPool whose id matches, or null.
        /// </summary>
        public ParticleRubbleData GetParticleData(GlobalEnum.ParticleRubbleID id)
        {
            ParticleRubbleData data = null;
            for (int i = 0; i < AssetsManager.Instance.particleRubbleDataPool.Count; i++)
            {
                if (AssetsManager.Instance.particleRubbleDataPool[i].id == id)
                {
                    data = AssetsManager.Instance.particleRubbleDataPool[i];
                    break;
                }
            }
            return data;
        }
    }
}
