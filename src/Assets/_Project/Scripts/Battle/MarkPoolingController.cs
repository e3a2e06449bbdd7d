/*
 * Keeps a pool of mark objects built from the MarkPrefab asset, split between an unused list and a
 * used list. CreateObjectsPooling must run before anything else, because it creates or empties
 * both lists through Init and then builds totalPooling inactive objects. SpawnMark configures a
 * free object with data looked up by MarkID and moves it from unused to used, adding one new
 * object when none is free. ResetUnusedObject returns one object and ResetAll returns all of them,
 * and UPDATE ticks every used mark unless isPauseUpdate is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class MarkPoolingController : PoolingController, IUpdate
    {
        private List<MarkObject> unusedMark;
        private List<MarkObject> usedMark;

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
            GameObject newMark;
            newMark = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("MarkPrefab"));
            newMark.name = StaticText.MARK_NAME_UNUSED;
            newMark.transform.SetParent(this.objectsRoot);
            newMark.SetActive(false);
            // Links the new mark to this controller before it goes into the unused list.
            newMark.GetComponent<MarkObject>().SetController(this);
            this.unusedMark.Add(newMark.GetComponent<MarkObject>());
        }

        /// <summary>
        /// Creates each list the first time and empties it on later calls. Clearing only drops the
        /// references; the GameObjects themselves stay in the scene.
        /// </summary>
        protected override void Init()
        {
            if (this.unusedMark == null)
            {
                this.unusedMark = new List<MarkObject>();
            }
            else
            {
                this.unusedMark.Clear();
            }

            if (this.usedMark == null)
            {
                this.usedMark = new List<MarkObject>();
            }
            else
            {
                this.usedMark.Clear();
            }
        }

        /// <summary>
        /// Matches by reference after casting, so a target of another type becomes null and matches
        /// no non-null entry. A match is renamed, hidden and moved to the unused list. A target
        /// that is not in use leaves both lists unchanged.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < this.usedMark.Count; i++)
            {
                if (this.usedMark[i] == (targetObject as MarkObject))
                {
                    this.usedMark[i].gameObject.name = StaticText.MARK_NAME_UNUSED;
                    this.usedMark[i].gameObject.SetActive(false);
                    this.unusedMark.Add(this.usedMark[i]);
                    this.usedMark.RemoveAt(i);
                }
            }
        }

        public override void ResetAll()
        {
            for (int i = 0; i < this.usedMark.Count; i++)
            {
                this.usedMark[i].gameObject.name = StaticText.MARK_NAME_UNUSED;
                this.usedMark[i].gameObject.SetActive(false);
                this.unusedMark.Add(this.usedMark[i]);
            }
            // The used list is emptied after the loop, so no index shifts under the loop while it
            // runs.
            this.usedMark.Clear();
        }

        public void UPDATE()
        {
            if (isPauseUpdate == true)
            {
                return;
            }

            for (int i = 0; i < this.usedMark.Count; i++)
            {
                this.usedMark[i].UPDATE();
            }
        }

        /// <summary>
        /// offset and scale default to the zero vector. If the pool is empty, one object is created
        /// first, so entry 0 always exists and is taken. For example, with 3 unused, entry 0 is
        /// initialised, renamed to MARK_NAME_USED plus the ID name and moved, which leaves 2.
        /// </summary>
        public bool SpawnMark(GlobalEnum.MarkID MarkID, Vector3 targetPos, Vector3 offset = new Vector3(), Vector3 scale = new Vector3())
        {
            if (this.unusedMark.Count == 0)
            {
                this.CreateNew();
            }

            for (int i = 0; i < this.unusedMark.Count; i++)
            {
                this.unusedMark[i].Init(this.GetMarkData(MarkID), targetPos, offset, scale);
                this.unusedMark[i].name = StaticText.MARK_NAME_USED + MarkID.ToString();
                this.usedMark.Add(this.unusedMark[i]);
                this.unusedMark.Remove(this.unusedMark[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear search of markDataPool for the first entry whose id matches. It returns null when
        /// none matches, and SpawnMark passes that null straight to Init.
        /// </summary>
        public MarkData GetMarkData(GlobalEnum.MarkID id)
        {
            MarkData data = null;
            for (int i = 0; i < AssetsManager.Instance.markDataPool.Count; i++)
            {
                if (AssetsManager.Instance.markDataPool[i].id == id)
                {
                    data = AssetsManager.Instance.markDataPool[i];
                    break;
                }
            }
            return data;
        }
    }
}
