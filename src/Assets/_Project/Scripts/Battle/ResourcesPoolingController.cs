/*
 * Pools resource objects built from ResourcesPrefab and spawns them from per-field save records.
 * COMMAND finds resource spawn points by name across all regions, rolls how many of each resource
 * to create, stores each as a TempSave_RESOURCES_FIELD in the per-day store for its field, and
 * spawns it. SpawnResources_Field later spawns a field's records again from that store. Show and
 * Hide switch the pool root and the pause flag, and GetResourcesTypeByID sorts a resource ID into
 * a type by fixed numeric ranges.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class ResourcesPoolingController : PoolingController
    {
        private List<ResourcesObject> unusedResources;
        private List<ResourcesObject> usedResources;
        /// <summary>
        /// Inclusive ID ranges used by GetResourcesTypeByID: x is the lower bound and y the upper.
        /// </summary>
        private readonly Vector2 RANGE_TREE_ID = new Vector2(1, 200);
        private readonly Vector2 RANGE_ROCK_ID = new Vector2(201, 400);
        private readonly Vector2 RANGE_PLANT_ID = new Vector2(401, 600);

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
            GameObject newResources;
            newResources = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("ResourcesPrefab"));
            newResources.transform.SetParent(this.objectsRoot);
            newResources.SetActive(false);
            newResources.name = StaticText.RESOURCES_NAME_UNUSED;
            newResources.GetComponent<ResourcesObject>().SetController(this);
            this.unusedResources.Add(newResources.GetComponent<ResourcesObject>());
        }

        protected override void Init()
        {
            if (this.unusedResources == null)
            {
                this.unusedResources = new List<ResourcesObject>();
            }
            else
            {
                this.unusedResources.Clear();
            }

            if (this.usedResources == null)
            {
                this.usedResources = new List<ResourcesObject>();
            }
            else
            {
                this.usedResources.Clear();
            }

            // Init also clears the pause flag, so building the pool again leaves it unpaused even
            // after Hide.
            this.isPauseUpdate = false;
        }

        public override void ResetUnusedObject(object targetObject)
        {
            for (int i = 0; i < this.usedResources.Count; i++)
            {
                if (this.usedResources[i] == (targetObject as ResourcesObject))
                {
                    this.usedResources[i].gameObject.name = StaticText.RESOURCES_NAME_UNUSED;
                    // Deactivation goes through AStarScanner.ObjectActivate with false instead of
                    // a direct SetActive call.
                    AStarScanner.Instance.ObjectActivate(this.usedResources[i].gameObject, false);
                    this.unusedResources.Add(this.usedResources[i]);
                    this.usedResources.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// _cmd is compared with each resource spawn point's name. In every field, the first
        /// matching point spawns a random count of each resource in its RESOURCES_DICT.
        /// </summary>
        public void COMMAND(string _cmd)
        {
            foreach (RegionData regionDataElement in RegionDataManager.GET_REGIONS_DATA())
            {
                if (regionDataElement != null)
                {
                    foreach (KeyValuePair<string, RegionField> regionFieldElement in regionDataElement.regionSpawnPointDict)
                    {
                        for (int i = 0; i < regionFieldElement.Value.baseSpawnPointDatas.Length; i++)
                        {
                            // Only spawn points tagged RESOURCES are cast to
                            // SpawnPointData_Resources, so the cast depends on that tag.
                            if (regionFieldElement.Value.baseSpawnPointDatas[i].characterType == CharacterIDEnum.CharacterType.RESOURCES)
                            {
                                SpawnPointData_Resources theData = (SpawnPointData_Resources)regionFieldElement.Value.baseSpawnPointDatas[i];
                                if (theData.name.ToString() == _cmd)
                                {
                                    foreach (KeyValuePair<ResourcesEnum.ResourcesID, MinMaxNLoots> minMaxPair in theData.RESOURCES_DICT)
                                    {
                                        // The int overload of Random.Range excludes its upper
                                        // bound, hence the +1. For example, Min 2 and Max 4 call
                                        // Range(2, 5) and give 2, 3 or 4 spawns.
                                        int totalSpawn = Random.Range(minMaxPair.Value.Min, minMaxPair.Value.Max + 1);
                                        for (int forLoop = 0; forLoop < totalSpawn; forLoop++)
                                        {
                                            ResourcesData data = BattleController.Instance.resourcesPoolingController.GetResourcesData(minMaxPair.Key);
                                            // GetRandomIndexPosition is read once for each spawned
                                            // item, so each item gets its own position index.
                                            int spawnIndex = theData.GetRandomIndexPosition;
                                            int spawnDelay = data.young_Spawn;
                                            int spawnCurrentDelay = 1;
                                            // The record starts with young_Spawn as its delay and
                                            // a current delay of 1, and takes loots[forLoop].
                                            // loots therefore needs at least as many entries as
                                            // the rolled count.
                                            TempSave_RESOURCES_FIELD saveResources = new(regionFieldElement.Value.fieldID, theData.spawnPointType, minMaxPair.Key,
                                                                                                                        data.Status_Fase2, spawnIndex, spawnDelay, spawnCurrentDelay, theData.loots[forLoop]);

                                            // The record is stored in the per-day store under its
                                            // field before spawning, so SpawnResources_Field can
                                            // rebuild the same item from it later.
                                            TempData_RESOURCES_PerDay.Instance.resourcesCollectionDict[regionFieldElement.Value.fieldID].ListResources.Add(saveResources);
                                            SpawnResources(saveResources);
                                        }
                                    }
                                    // Stops scanning this field's spawn points after the first
                                    // name match. Other fields and regions are still searched.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns without spawning when the store has no list for fieldID. A record spawns when
        /// its CURRENT_DELAY is 0, and records on TREE_1 to TREE_5 points spawn whatever their
        /// delay. For example, a TREE_2 record with delay 3 spawns, while a non-tree record with
        /// delay 3 does not.
        /// </summary>
        public void SpawnResources_Field(GlobalEnum.FieldID fieldID)
        {
            List<TempSave_RESOURCES_FIELD> listSave = TempData_RESOURCES_PerDay.Instance.GetListSaveData(fieldID);
            if (listSave == null)
            {
                return;
            }

            for (int i = 0; i < listSave.Count; i++)
            {
                if (listSave[i].CURRENT_DELAY == 0 
                    || listSave[i].SPAWN_POINT_TYPE == GlobalEnum.SpawnPointType.TREE_1
                    || listSave[i].SPAWN_POINT_TYPE == GlobalEnum.SpawnPointType.TREE_2
                    || listSave[i].SPAWN_POINT_TYPE == GlobalEnum.SpawnPointType.TREE_3
                    || listSave[i].SPAWN_POINT_TYPE == GlobalEnum.SpawnPointType.TREE_4
                    || listSave[i].SPAWN_POINT_TYPE == GlobalEnum.SpawnPointType.TREE_5
                    )
                {
                    SpawnResources(listSave[i]);
                }
            }
        }

        /// <summary>
        /// Takes the first free object, creating one when the pool is empty, calls Spawn with the
        /// looked-up data and the record, and moves the object to the used list. The data is null
        /// if the ID is absent from resourcesDataPool.
        /// </summary>
        public bool SpawnResources(TempSave_RESOURCES_FIELD srf)
        {
            if (this.unusedResources.Count == 0)
            {
                this.CreateNew();
            }

            for (int i = 0; i < this.unusedResources.Count; i++)
            {
                this.unusedResources[i].Spawn(this.GetResourcesData(srf.RESOURCES_ID), srf);
                this.unusedResources[i].name = StaticText.RESOURCES_NAME_USED + srf.RESOURCES_ID.ToString();
                this.usedResources.Add(this.unusedResources[i]);
                this.unusedResources.Remove(this.unusedResources[i]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ranges are checked plant first, then rock, then tree, and IDs outside all three,
        /// such as 0 or 700, fall back to PLANT. For example, 250 lies in 201 to 400 and gives
        /// ROCK.
        /// </summary>
        public ResourcesEnum.ResourcesType GetResourcesTypeByID(ResourcesEnum.ResourcesID resID)
        {
            ResourcesEnum.ResourcesType type = ResourcesEnum.ResourcesType.PLANT;
            int resourcesID = (int)resID;

            if (resourcesID >= RANGE_PLANT_ID.x && resourcesID <= RANGE_PLANT_ID.y)
            {
                type = ResourcesEnum.ResourcesType.PLANT;
            }
            else if (resourcesID >= RANGE_ROCK_ID.x && resourcesID <= RANGE_ROCK_ID.y)
            {
                type = ResourcesEnum.ResourcesType.ROCK;
            }
            else if (resourcesID >= RANGE_TREE_ID.x && resourcesID <= RANGE_TREE_ID.y)
            {
                type = ResourcesEnum.ResourcesType.TREE;
            }

            return type;
        }



        /// <summary>
        /// Returns every used resource through the same AStarScanner deactivation, then empties the
        /// used list after the loop.
        /// </summary>
        public override void ResetAll()
        {
            for (int i = 0; i < this.usedResources.Count; i++)
            {
                this.usedResources[i].gameObject.name = StaticText.RESOURCES_NAME_UNUSED;
                AStarScanner.Instance.ObjectActivate(this.usedResources[i].gameObject, false);
                this.unusedResources.Add(this.usedResources[i]);
            }
            this.usedResources.Clear();
        }

        /// <summary>
        /// ContextMenu adds Show and Hide to the component's menu in the inspector. Show activates
        /// the root and unpauses, and Hide does the opposite.
        /// </summary>
        [ContextMenu("Show")]
        public void Show()
        {
            objectsRoot.gameObject.SetActive(true);
            isPauseUpdate = false;
        }

        [ContextMenu("Hide")]
        public void Hide()
        {
            objectsRoot.gameObject.SetActive(false);
            isPauseUpdate = true;
        }

        /// <summary>
        /// Moves the first free object to the used list without calling Spawn or renaming it. It
        /// returns null when none is free instead of creating one, so the caller must set the
        /// object up.
        /// </summary>
        public ResourcesObject GetUnusedResources()
        {
            ResourcesObject resources = null;
            for (int i = 0; i < this.unusedResources.Count; i++)
            {
                resources = this.unusedResources[i];
                this.usedResources.Add(this.unusedResources[i]);
                this.unusedResources.Remove(this.unusedResources[i]);
                break;
            }
            return resources;
        }

        /// <summary>
        /// Returns the first entry in resourcesDataPool whose resourcesID matches, or null.
        /// </summary>
        public ResourcesData GetResourcesData(ResourcesEnum.ResourcesID id)
        {
            ResourcesData data = null;
            for (int i = 0; i < AssetsManager.Instance.resourcesDataPool.Count; i++)
            {
                if (AssetsManager.Instance.resourcesDataPool[i].resourcesID == id)
                {
                    data = AssetsManager.Instance.resourcesDataPool[i];
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Calls ResourcesUpdate on each object in use; isPauseUpdate is not read here.
        /// </summary>
        public void UPDATE()
        {
            for (int i = 0; i < this.usedResources.Count; i++)
            {
                this.usedResources[i].ResourcesUpdate();
            }
        }
    }
}
