/*
 * Fills the field with ambient animals and updates the ones currently active. CreateObjectsPooling
 * resets the lists, then spawns animals from each spawn area. For every monster id in an area it
 * spawns a random count between Min and Max inclusive. Each animal is built from a shared prefab
 * plus a type-specific component and an animation chain copied from animalSimpleDict.
 * RegisterActiveAnimal adds animals to or removes them from the active list, and UPDATE ticks only
 * that list. RefreshActiveAnimal sets each animal's active flag from whether it is inside an
 * active region chunk. Show and Hide switch the root object and the pause flag together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ChemistBattleAI;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace ChemistBattleAI
{
    public class AnimalPoolingController : PoolingController, IUpdate
    {
        /// <summary>
        /// Spawn areas, each mapping monster ids to a Min/Max spawn count.
        /// </summary>
        [SerializeField]
        private List<SpawnPointData_Monster> sdpList;
        
        [SerializeField]
        private AnimalSimpleDict animalSimpleDict;

        /// <summary>
        /// Every animal that has been spawned. Only the subset in activeAnimalList is updated each
        /// frame.
        /// </summary>
        [SerializeField]
        private List<AnimalSimple> animalList;
        private List<AnimalSimple> activeAnimalList;
        private List<AnimalSimple> inactiveAnimalList;

        private bool isShow;

        // DEBUG
        public bool debug_disable_bird;
        public bool debug_disable_butterfly;
        public bool debug_disable_chicken;
        public bool debug_disable_cow;
        public bool debug_disable_duck;
        public bool debug_disable_sheep;
        public bool debug_bird_distance_disable;
        private bool debug_disable_collider;
        private bool debug_disable_collider_tracker;

        public bool DEBUG_COLLIDER()
        {
            for(int a = 0; a < animalList.Count; a++)
            {
                animalList[a].ANIMAL_COLLIDER.gameObject.SetActive(!animalList[a].ANIMAL_COLLIDER.gameObject);
            }
            return !debug_disable_collider;
        }

        public bool DEBUG_COLLIDER_TRACKER()
        {
            for (int a = 0; a < animalList.Count; a++)
            {
                animalList[a].ANIMAL_COLLIDER_TRACKER.gameObject.SetActive(!animalList[a].ANIMAL_COLLIDER_TRACKER.gameObject);
            }
            return !debug_disable_collider_tracker;
        }


        public override void CreateObjectsPooling()
        {
            Init();

            SpawnAnimal_Field();
        }

        private void RESULT_SINGLE(AsyncOperationStatus status, object result, string objectName)
        {

        }

        private AnimalSimple CreateNew(MonsterEnum.MonsterID _id)
        {
            // Every animal starts from the same prefab, placed under objectsRoot and inactive
            // until Spawn finishes setting it up.
            GameObject _gb = UnityEngine.Object.Instantiate<GameObject>(AssetsManager.Instance.GET_OBJECT_BATTLE("AnimalPrefab"));
            _gb.transform.SetParent(objectsRoot);
            _gb.SetActive(false);

            // Fish ids, and any id not listed, add no component here, so the AnimalSimple returned
            // is whatever the prefab itself already carries, if any.
            switch (_id)
            {
                case MonsterEnum.MonsterID.Bird_city:
                    _gb.gameObject.AddComponent<Animal_Bird>();
                    _gb.gameObject.GetComponent<Animal_Bird>().MoveSpeed = 100f;
                    break;

                case MonsterEnum.MonsterID.Cow:
                    _gb.gameObject.AddComponent<Animal_Cow>();
                    break;

                case MonsterEnum.MonsterID.Sheep:
                case MonsterEnum.MonsterID.Sheep2:
                    _gb.gameObject.AddComponent<Animal_Sheep>();
                    break;

                case MonsterEnum.MonsterID.Chiken:
                    _gb.gameObject.AddComponent<Animal_Chicken>();
                    break;

                case MonsterEnum.MonsterID.ButterflyA:
                case MonsterEnum.MonsterID.ButterflyB:
                case MonsterEnum.MonsterID.ButterflyC:
                case MonsterEnum.MonsterID.ButterflyD:
                case MonsterEnum.MonsterID.ButterflyE:
                case MonsterEnum.MonsterID.ButterflyF:
                    _gb.gameObject.AddComponent<Animal_Butterfly>();
                    break;

                case MonsterEnum.MonsterID.FishLevel1_city:
                case MonsterEnum.MonsterID.FishLevel2_city:
                case MonsterEnum.MonsterID.FishLevel3_city:
                case MonsterEnum.MonsterID.FishObject_city:
                case MonsterEnum.MonsterID.FishLevel3_snow:
                    break;

                case MonsterEnum.MonsterID.DuckA:
                case MonsterEnum.MonsterID.DuckB:
                    _gb.gameObject.AddComponent<Animal_Duck>();
                    break;
            }

            return _gb.GetComponent<AnimalSimple>();
        }


        protected override void Init()
        {
            if (animalList == null)
            {
                animalList = new List<AnimalSimple>();
            }
            else
            {
                animalList.Clear();
            }

            // New lists are created rather than cleared, so previously registered animals drop out
            // of UPDATE.
            this.activeAnimalList = new List<AnimalSimple>();
            this.inactiveAnimalList = new List<AnimalSimple>();

            isPauseUpdate = false;
        }

        public void UPDATE()
        {
            if (isPauseUpdate) { return; }

            for (int a = 0; a < activeAnimalList.Count; a++)
            {
                // The null check also skips animals whose objects have been destroyed, which Unity
                // treats as equal to null.
                if (activeAnimalList[a] != null)
                    activeAnimalList[a].UPDATE();
            }
        }

        [ContextMenu("Show")]
        public void Show()
        {
            objectsRoot.gameObject.SetActive(true);
            this.isPauseUpdate = false;
        }

        [ContextMenu("Hide")]
        public void Hide()
        {
            objectsRoot.gameObject.SetActive(false);
            this.isPauseUpdate = true;
        }


        public void SpawnAnimal_Field()
        {
            int amount = 0;
            foreach (SpawnPointData_Monster item in sdpList)
            {
                // Each area's positions are reset before its animals take random positions from
                // it.
                item.ResetPosition();
                foreach (var kvp in item.MONSTER_DICT)
                {
                    // Random.Range with integers excludes its maximum, so adding 1 makes Max
                    // inclusive. For example, Min 1 and Max 3 gives 1, 2 or 3 animals.
                    amount = UnityEngine.Random.Range(kvp.Value.Min, kvp.Value.Max + 1);
                    for (int a = 0; a < amount; a++)
                    {
                        Spawn(kvp.Key, item.GetRandomPosition);
                    }
                }
            }
        }

        // ANIMAL 
        private void Spawn(MonsterEnum.MonsterID _id, Vector3 _defPos)
        {
            AnimalSimple _ai = CreateNew(_id);
            // INIT receives the spawn point, which is then also written to the transform and to
            // DefaultPosition before the object is activated.
            _ai.INIT(this, GetAnim(_id), _defPos);
            _ai.gameObject.transform.position = _defPos;
            _ai.DefaultPosition = _defPos;
            _ai.gameObject.SetActive(true);
            animalList.Add(_ai);
        }

        private List<AnimalAnimationSimple> GetAnim(MonsterEnum.MonsterID _id)
        {
            List<AnimalAnimationSimple> _anims = new List<AnimalAnimationSimple>();
            AIAnimationList _ail = animalSimpleDict[_id];

            for (int a = 0; a < _ail.aiAnimationList.Count; a++)
            {
                // Each entry must be an AIAnimationAnimal, or this cast throws an
                // InvalidCastException.
                _anims.Add(CreateAnim((AIAnimationAnimal)_ail.aiAnimationList[a]));
            }

            return _anims;
        }

        private AIAnimationAnimal GetNextAnim(AIAnimationAnimal _anim)
        {
            return _anim.nextAnimation;
        }

        /// <summary>
        /// Copies one animation and, recursively, every animation after it in its nextAnimation
        /// chain, so each animal gets its own nested chain.
        /// </summary>
        private AnimalAnimationSimple CreateAnim(AIAnimationAnimal _anim)
        {
            AnimalAnimationSimple ret = new AnimalAnimationSimple();
            ret.duration = _anim.duration;

            ret.animUP = _anim.AnimationTop;
            ret.animDO = _anim.AnimationDown;
            ret.animLERE = _anim.AnimationRightLeft;

            ret.state = _anim.STATE;
            ret.randomLoop = _anim.RandomLoop;
            if (_anim.nextAnimation != null)
            {
                AnimalAnimationSimple _nextAnim = CreateAnim(_anim.nextAnimation);
                ret.nextAnimation = _nextAnim;
            }
            return ret;
        }

        public override void ResetUnusedObject(object targetObject)
        {
        }

        public override void ResetAll()
        {
        }

        /// <summary>
        /// Adding an animal already present, or removing one that is absent, does nothing.
        /// </summary>
        public void RegisterActiveAnimal(AnimalSimple _animal, bool _state)
        {
            if (_state)
            {
                if (!activeAnimalList.Contains(_animal))
                {
                    activeAnimalList.Add(_animal);
                }
            }
            else
            {
                if (activeAnimalList.Contains(_animal))
                {
                    activeAnimalList.Remove(_animal);
                }
            }
        }

        public void RefreshActiveAnimal()
        {
            for (int a = 0; a < animalList.Count; a++)
            {
                AnimalSimple _animal = animalList[a];
                // An animal inside an active chunk that is not yet registered is switched on. One
                // outside is switched off, except a bird that is feeding, which keeps its current
                // state.
                if (RegionDataManager.CHECK_IS_ON_ACTIVE_CHUNK(_animal.transform.position))
                {
                    if (!activeAnimalList.Contains(_animal))
                    {
                        _animal.active = true;
                    }
                }
                else
                {
                    if (_animal is Animal_Bird && ((Animal_Bird)_animal).IsFeeding)
                        continue;

                    _animal.active = false;
                }
            }
        }
    }
}
