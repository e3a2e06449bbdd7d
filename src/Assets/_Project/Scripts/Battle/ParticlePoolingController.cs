/*
 * Pools general particle objects built from ParticlePrefab, using the unused and used lists shared
 * by the other battle pools. CreateObjectsPooling must be called before spawning, since it creates
 * the lists and the first totalPooling inactive objects. SpawnParticle configures the first free
 * object with ParticleData looked up by ParticleID, plus position, offset, scale and flip, and
 * then sets its GameObject layer. GetDurationParticle reads the duration from the same lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class ParticlePoolingController : PoolingController, IUpdate
    {
        private List<ParticleObject> unusedParticle;
        private List<ParticleObject> usedParticle;

        public override void CreateObjectsPooling()
        {
            this.Init();
            for (int i = 0; i < this.totalPooling; i++)
            {
                this.CreateNew();
            }
        }

        private void CreateNew()
        {
            GameObject newParticle;
            newParticle = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("ParticlePrefab"));
            newParticle.name = StaticText.PARTICLE_NAME_UNUSED;
            newParticle.transform.SetParent(this.objectsRoot);
            newParticle.SetActive(false);
            newParticle.GetComponent<ParticleObject>().SetController(this);
            this.unusedParticle.Add(newParticle.GetComponent<ParticleObject>());
        }

        /// <summary>
        /// Creates each list on first use and empties it on later calls. The objects dropped from
        /// the lists are not destroyed.
        /// </summary>
        protected override void Init()
        {
            if (this.unusedParticle == null)
            {
                this.unusedParticle = new List<ParticleObject>();
            }
            else
            {
                this.unusedParticle.Clear();
            }

            if (this.usedParticle == null)
            {
                this.usedParticle = new List<ParticleObject>();
            }
            else
            {
                this.usedParticle.Clear();
            }
        }

        /// <summary>
        /// Hides the matching used particle and returns it to the free list. Its parent is left as
        /// it is.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                if (this.usedParticle[i] == (targetObject as ParticleObject))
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
            // Returns every used particle to the free list, then clears the used list after the
            // loop so no index shifts during it.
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
            // isPauseUpdate is a serialized field on the base class, so the pause can be set in
            // the inspector as well as from code.
            if (isPauseUpdate == true)
            {
                return;
            }

            for (int i = 0; i < this.usedParticle.Count; i++)
            {
                this.usedParticle[i].UPDATE();
            }
        }

        /// <summary>
        /// offset and scale default to zero vectors, layer to 22 and isFlip to false. The layer is
        /// written after Init, so it overrides any layer set during Init. An empty pool gets one
        /// new object, so entry 0 is always taken.
        /// </summary>
        public bool SpawnParticle(GlobalEnum.ParticleID particleID, Vector3 targetPos, Vector3 offset = new Vector3(), Vector3 scale = new Vector3(), int layer = 22, bool isFlip = false )
        {
            if (this.unusedParticle.Count == 0)
            {
                this.CreateNew();
            }

            for (int i = 0; i < this.unusedParticle.Count; i++)
            {
                this.unusedParticle[i].Init(GetParticleData(particleID), targetPos, offset, scale, isFlip);
                this.unusedParticle[i].gameObject.layer = layer;

                this.unusedParticle[i].name = StaticText.PARTICLE_NAME_USED + particleID.ToString();
                this.usedParticle.Add(this.unusedParticle[i]);
                this.unusedParticle.Remove(this.unusedParticle[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requires id to exist in particleDataPool. Otherwise GetParticleData returns null and
        /// reading duration throws a NullReferenceException.
        /// </summary>
        public float GetDurationParticle(GlobalEnum.ParticleID id)
        {
            return GetParticleData(id).duration;
        }

        /// <summary>
        /// Linear search for the first entry with a matching id. It returns null when none matches.
        /// </summary>
        public ParticleData GetParticleData(GlobalEnum.ParticleID id)
        {
            ParticleData data = null;
            for (int i = 0; i < AssetsManager.Instance.particleDataPool.Count; i++)
            {
                if (AssetsManager.Instance.particleDataPool[i].id == id)
                {
                    data = AssetsManager.Instance.particleDataPool[i];
                    break;
                }
            }
            return data;
        }
    }
}
