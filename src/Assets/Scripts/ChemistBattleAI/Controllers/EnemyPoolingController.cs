/*
 * Keeps a pool of enemy instances, spawns them into fields from saved per-day enemy data or at a
 * given position, returns them to the pool, and drives their per-frame updates. Instances move
 * between unusedEnemy (inactive) and usedEnemy (active), and usedEnemy_DICT records which fields
 * have been spawned, so a field spawns once until ReleaseEnemyAndUpdateTempData or ResetStatus
 * removes its entry. A targeting list starts the battle intro music on its first entry, and once
 * it has stayed empty for durBackToNormalBgm seconds during UPDATE the battle music ends.
 * CreateObjectsPooling must run before spawning, since it creates the lists.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;
using CharacterIDEnum;
using AudioEnum;
using MonsterEnum;

namespace ChemistBattleAI
{
    public class EnemyPoolingController : PoolingController, IUpdate
    {
        /// <summary>
        /// Pooled instances that are inactive and ready for GetUnusedEnemy to hand out.
        /// </summary>
        List<Enemy> unusedEnemy;
        /// <summary>
        /// Instances handed out and not yet pooled again; UPDATE ticks each of them and Pooling
        /// finds them here by index.
        /// </summary>
        List<Enemy> usedEnemy;
        /// <summary>
        /// Fields already spawned by SpawnEnemy_Field, with the enemies placed there; a key's
        /// presence blocks spawning that field again.
        /// </summary>
        Dictionary<FieldID, List<Enemy>> usedEnemy_DICT;

        [HeaderAttribute("Targeting")]
        [SerializeField] private List<Enemy> enemiesTargetingList;

        readonly float durBackToNormalBgm = 3f;
        /// <summary>
        /// Remaining seconds of the no-target countdown; set back to durBackToNormalBgm after the
        /// battle music ends and on CreateObjectsPooling.
        /// </summary>
        float durBgm;

        List<EnemyData> enemyDataList;

        /// <summary>
        /// Raised when an enemy is added while the targeting list is empty.
        /// </summary>
        public event System.Action<Enemy> TriggerEnemy;
        /// <summary>
        /// Raised with the removed enemy when a removal leaves the targeting list empty.
        /// </summary>
        public event System.Action<Enemy> ReleaseEnemy;
        /// <summary>
        /// Raised by both spawn paths after the enemy is configured and activated.
        /// </summary>
        public event System.Action<Enemy> EnemySpawn;

        public bool optimizeCircleCast = false;

        public int counterEnemyUpdate;

        public int totalEnemyUpdateInOneFrame = 1;
        public float delayUpdatePerFrame = 0.1f;
        public float delayUpdate;


        /// <summary>
        /// Builds enemyDataList from the AssetsManager entries whose characterType is ENEMY, then
        /// sorts it by index ascending with an in-place exchange sort: each slot j is compared with
        /// every later slot and swapped when larger. Example with indexes 3,1,2: j=0 swaps 3 and 1
        /// giving 1,3,2; j=1 swaps 3 and 2 giving 1,2,3. Equal indexes are never swapped.
        /// </summary>
        void FilterEnemyData()
        {
            enemyDataList = new List<EnemyData>();
            for (int i = 0; i < AssetsManager.Instance.enemyDataPool.Count; i++)
            {
                if (AssetsManager.Instance.enemyDataPool[i].characterType == CharacterType.ENEMY)
                {
                    enemyDataList.Add(AssetsManager.Instance.enemyDataPool[i]);
                }
            }
            EnemyData tempM = null;

            for (int j = 0; j < enemyDataList.Count - 1; j++)
            {
                for (int k = j + 1; k < enemyDataList.Count; k++)
                {
                    if (enemyDataList[j].index > enemyDataList[k].index)
                    {
                        tempM = enemyDataList[j];
                        enemyDataList[j] = enemyDataList[k];
                        enemyDataList[k] = tempM;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list of active instances whose CharaType is ENEMY within maxDistance of
        /// defPos, the boundary included; the pool itself is not changed.
        /// </summary>
        public List<Enemy> GetEnemyList(Vector3 defPos, float maxDistance)
        {
            List<Enemy> enemyTempList = new List<Enemy>();
            for (int i = 0; i < usedEnemy.Count; i++)
            {
                if (usedEnemy[i].CharaType == CharacterType.ENEMY && Vector3.Distance(defPos, usedEnemy[i].POSITION) <= maxDistance)
                {
                    enemyTempList.Add(usedEnemy[i]);
                }
            }

            return enemyTempList;
        }

        /// <summary>
        /// Init empties all bookkeeping first, then the enemy data list is rebuilt and totalPooling
        /// fresh inactive instances are created.
        /// </summary>
        public override void CreateObjectsPooling()
        {
            Init();
            FilterEnemyData();
            for (int i = 0; i < totalPooling; i++)
            {
                CreateNew();
            }
            durBgm = durBackToNormalBgm;
        }

        void CreateNew()
        {
            GameObject enemy = AssetsManager.Instance.GET_OBJECT_BATTLE("EnemyPrefab");
            GameObject enemyTemp = Instantiate(enemy) as GameObject;
            // Every instance sits under objectsRoot, so Show and Hide toggle all pooled enemies at
            // once.
            enemyTemp.transform.SetParent(objectsRoot);
            enemyTemp.SetActive(false);
            enemyTemp.name = StaticText.ENEMY_NAME_UNUSED;
            unusedEnemy.Add(enemyTemp.GetComponent<Enemy>());
        }

        /// <summary>
        /// Reuses the existing lists by clearing them and lifts the update pause.
        /// </summary>
        protected override void Init()
        {
            if (unusedEnemy == null)
            {
                unusedEnemy = new List<Enemy>();
            }
            else
            {
                unusedEnemy.Clear();
            }

            if (usedEnemy == null)
            {
                usedEnemy = new List<Enemy>();
            }
            else
            {
                usedEnemy.Clear();
            }

            if (usedEnemy_DICT == null)
            {
                usedEnemy_DICT = new Dictionary<FieldID, List<Enemy>>();
            }
            else
            {
                usedEnemy_DICT.Clear();
            }

            isPauseUpdate = false;
        }

        #region handle targeting in bgm
        /// <summary>
        /// Returns false without changing anything while the battle music state is anything but
        /// NONE. On an empty list the intro plays and TriggerEnemy fires before the type and
        /// duplicate checks; the enemy is only stored when its type is ENEMY and it is not listed
        /// yet.
        /// </summary>
        public bool AddEnemiesTargeting(Enemy selectedEnemy)
        {
            if (Chemist_BGM.BATTLE_STATE != BGM_BATTLE_STATE.NONE) return false;
            
            if(enemiesTargetingList.Count == 0)
            {
                Chemist_BGM.PLAY_BATTLE_INTRO(); 
                TriggerEnemy?.Invoke(selectedEnemy);
            }

            if (!IsHaveDataEnemiesTargeting(selectedEnemy) && selectedEnemy.CharaType == CharacterType.ENEMY)
            {
                enemiesTargetingList.Add(selectedEnemy);
            }

            return true;
        }

        public bool IsHaveDataEnemiesTargeting(Enemy selectedEnemy)
        {
            if (enemiesTargetingList.Contains(selectedEnemy))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True while at least one enemy is in the targeting list.
        /// </summary>
        public bool IsMcBeingTargeted()
        {
            if (enemiesTargetingList.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ReleaseEnemy fires only on the removal that empties the list; removing an enemy that is
        /// not listed does nothing.
        /// </summary>
        public void DeleteEnemiesTargeting(Enemy selectedEnemy)
        {
            if (IsHaveDataEnemiesTargeting(selectedEnemy))
            {
                enemiesTargetingList.Remove(selectedEnemy);

                if (enemiesTargetingList.Count == 0)
                {
                    ReleaseEnemy?.Invoke(selectedEnemy);
                }
            }
        }

        private void StopBgmBattle()
        {
            Chemist_BGM.PLAY_BATTLE_END();
        }
        #endregion handle targeting in bgm

        #region pooling
        /// <summary>
        /// Finds the active instance by matching GetID, INDEX_POSITION and SPAWN_POINT_TYPE rather
        /// than by reference, taking the first match; with no match counter stays -1 and Pooling
        /// does nothing.
        /// </summary>
        public override void ResetUnusedObject(object targetObject)
        {
            Enemy enemy = targetObject as Enemy;
            int counter = -1;
            for (int i = 0; i < usedEnemy.Count; i++)
            {
                if (usedEnemy[i].GetID == enemy.GetID && usedEnemy[i].INDEX_POSITION == enemy.INDEX_POSITION && usedEnemy[i].SPAWN_POINT_TYPE == enemy.SPAWN_POINT_TYPE)
                {
                    counter = i;
                    break;
                }
            }

            Pooling(counter, enemy);
        }

        /// <summary>
        /// Same as ResetUnusedObject, but matches by reference for callers that hold the exact
        /// instance.
        /// </summary>
        public void ResetUnusedObject_Mini(Enemy selectedEnemy_mini)
        {
            int counter = -1;
            for (int i = 0; i < usedEnemy.Count; i++)
            {
                if (usedEnemy[i] == selectedEnemy_mini)
                {
                    counter = i;
                    break;
                }
            }

            Pooling(counter, selectedEnemy_mini);
        }

        /// <summary>
        /// Pools active instances from the last index down, because Pooling removes at the given
        /// index and a forward loop would skip the element shifted into that slot. usedEnemy_DICT
        /// is left as it is.
        /// </summary>
        public override void ResetAll()
        {
            for (int i = 0; i < unusedEnemy.Count; i++)
            {
                unusedEnemy[i].CLEAR();
            }

            for (int i = usedEnemy.Count - 1; i >= 0; i--)
            {
                Pooling(i, usedEnemy[i]);
            }

            usedEnemy.Clear();
        }

        /// <summary>
        /// counter is the instance's index in usedEnemy, or -1 to skip. Targeting is removed first
        /// so ReleaseEnemy can fire, any shield is destroyed, the main renderer is re-enabled for
        /// the next reuse, and CLEAR runs only after the instance has moved between the lists.
        /// </summary>
        void Pooling(int counter, Enemy selectedEnemy)
        {
            if (counter != -1)
            {
                DeleteEnemiesTargeting(selectedEnemy);
                ClearShield(selectedEnemy);
                selectedEnemy.enemyAnimation.GetRenderMain.enabled = true;
                selectedEnemy.gameObject.name = StaticText.ENEMY_NAME_UNUSED;
                selectedEnemy.gameObject.SetActive(false);
                unusedEnemy.Add(selectedEnemy);
                usedEnemy.RemoveAt(counter);
                selectedEnemy.CLEAR();
            }
        }
        #endregion pooling

        #region shield
        /// <summary>
        /// Destroys the shield and drops the reference so a reused instance starts without one.
        /// </summary>
        void ClearShield(Enemy en)
        {
            if (en.SHIELD != null)
            {
                en.SHIELD.Destroy();
                en.SHIELD = null;
            }
        }
        #endregion shield

        #region update
        /// <summary>
        /// While paused, neither the enemy updates nor the music countdown run.
        /// </summary>
        public void UPDATE()
        {
            if (isPauseUpdate) return;

            for (int i = 0; i < usedEnemy.Count; i++)
            {
                usedEnemy[i].CharacterUpdate();
            }

            CheckBGM();

        }

        /// <summary>
        /// Counts down only while battle music is playing (state neither NONE nor END). The
        /// countdown is not reset when targeting resumes, so idle stretches add up: with 3 seconds,
        /// 2 idle seconds, a new target, then 1 more idle second end the music.
        /// </summary>
        void CheckBGM()
        {
            if (Chemist_BGM.BATTLE_STATE == BGM_BATTLE_STATE.NONE || Chemist_BGM.BATTLE_STATE == BGM_BATTLE_STATE.END) return;

            if (enemiesTargetingList.Count == 0)
            {
                durBgm -= Time.deltaTime;
                if(durBgm <= 0)
                {
                    StopBgmBattle();
                    durBgm = durBackToNormalBgm;
                }
            }
        }
        #endregion update

        #region function in chaos
        /// <summary>
        /// Grows the pool by one instance when it is empty, then moves the first unused instance to
        /// usedEnemy and returns it still inactive; callers configure and activate it.
        /// </summary>
        public Enemy GetUnusedEnemy()
        {
            Enemy _enemy = null;

            if(unusedEnemy.Count == 0)
            {
                CreateNew();
            }

            for (int i = 0; i < unusedEnemy.Count; i++)
            {
                _enemy = unusedEnemy[i];
                usedEnemy.Add(unusedEnemy[i]);
                unusedEnemy.Remove(unusedEnemy[i]);
                break;    
            }

            return _enemy;
        }

        /// <summary>
        /// Searches the whole enemyDataPool, not the filtered list, and returns the first entry
        /// with a matching monsterID or null.
        /// </summary>
        public EnemyData GetEnemyData(MonsterID id)
        {
            for (int i = 0; i < AssetsManager.Instance.enemyDataPool.Count; i++)
            {
                if (AssetsManager.Instance.enemyDataPool[i].monsterID == id)
                {
                    return AssetsManager.Instance.enemyDataPool[i];
                }
            }
            return null;
        }

        public Sprite GetIcon(MonsterID id)
        {
            for (int i = 0; i < AssetsManager.Instance.enemyDataPool.Count; i++)
            {
                if(AssetsManager.Instance.enemyDataPool[i].monsterID == id)
                {
                    return AssetsManager.Instance.enemyDataPool[i].icon;
                }
            }

            return null;
        }
        #endregion function in chaos

        #region Cheat
        /// <summary>
        /// Only the exact, case-sensitive string REFRESH is handled.
        /// </summary>
        public void COMMAND(string _cmd)
        {
            if (_cmd == "REFRESH")
            {
                StartCoroutine(WAIT_COMMAND());
            }
        }

        /// <summary>
        /// Returns every enemy to the pool and removes the selected region's fields from
        /// usedEnemy_DICT so they can spawn again; after half a second the per-day data is
        /// regenerated and after another half second everything is spawned.
        /// </summary>
        IEnumerator WAIT_COMMAND()
        {
            ResetAll();
            ReleaseEnemyAndUpdateTempData(RegionDataManager.SelectedDataRegion);
            yield return new WaitForSeconds(0.5f);
            TempSavePerDayManager.Instance.GENERATE();
            yield return new WaitForSeconds(0.5f);
            BattleController.Instance.SpawnALLEnemy();
        }
        #endregion Cheat

        #region spawn
        /// <summary>
        /// A field already in usedEnemy_DICT, or one without per-day data, spawns nothing; in the
        /// second case no entry is added, so a later call can retry. Only saved enemies with health
        /// above zero and CURRENT_DELAY of zero are placed. Each gets the current delay as start
        /// delay, and the delay grows by delayUpdatePerFrame after every totalEnemyUpdateInOneFrame
        /// enemies: with 1 and 0.1, three enemies get 0, 0.1, 0.2; with 2, they get 0, 0, 0.1.
        /// </summary>
        public void SpawnEnemy_Field(FieldID fieldID)
        {
            counterEnemyUpdate = 0;
            delayUpdate = 0;

            if (!usedEnemy_DICT.ContainsKey(fieldID))
            {
                if (!TempData_ENEMY_PerDay.Instance.IsHaveData(fieldID)) return;

                List<Enemy> enemies = new List<Enemy>();
                List<TempSave_ENEMY_FIELD> tempSaveEnemies = TempData_ENEMY_PerDay.Instance.GetEnemyPer_FIELD(fieldID);
                foreach (var enemy in tempSaveEnemies)
                {
                    if (enemy.STATUS.Health > 0 && enemy.CURRENT_DELAY == 0)
                    {
                        var en = Spawn(GetEnemyData(enemy.MONSTER_ID), fieldID, enemy);
                        enemies.Add(en);
                        en.startDelayUpdate = delayUpdate;

                        counterEnemyUpdate++;
                        if (counterEnemyUpdate >= totalEnemyUpdateInOneFrame)
                        {
                            counterEnemyUpdate = 0;
                            delayUpdate += delayUpdatePerFrame;
                        }

                    }
                }


                // After placement every enemy of the field gets the final accumulated delay (0.3
                // and 0.1 in the examples above) and has its updates switched on.
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].delayUpdate = delayUpdate;
                    enemies[i].isUpdateActive = true;
                }

                usedEnemy_DICT.Add(fieldID, enemies);
            }
        }

        /// <summary>
        /// Monsters already recorded as quest data are skipped; the rest are added to the field's
        /// per-day enemy data and recorded, without calling Spawn here.
        /// </summary>
        public void SpawnQuest(List<QuestKillMonsters_List> list, FieldID _fieldID)
        {
            var dataList = list;
            foreach (var item in dataList)
            {
                if (BattleManager.IsHaveEnemyQuestData(item.GetMonster)) continue;

                MonsterID monsterID = item.GetMonster;
                FieldID field = _fieldID;

                TempData_ENEMY_PerDay.Instance.AddNewEnemy(field, monsterID, item.count, item.items);
                BattleManager.AddEnemyQuestData(new EnemyQuestData(field, monsterID, item.count, item.items));
            }
        }

        /// <summary>
        /// Places the monster in the current field at index position 0. pos passes through a
        /// Vector2 parameter, so its z is dropped and the enemy lands at z 0.
        /// </summary>
        public void SpawnByPos(MonsterID id, Vector3 pos)
        {
            FieldID field = RegionDataManager.GET_CURRENT_FIELD_ID;
            SpawnEnemyQuick(GetEnemyData(id), field, pos, 0);
        }

        /// <summary>
        /// The position comes from the field's spawn point for the saved spawn type and index.
        /// Everything is set before SetActive(true) and EnemySpawn, so listeners see a configured
        /// enemy; the saved status fills both status arguments and the saved loots are attached.
        /// </summary>
        Enemy Spawn(EnemyData enemyData, FieldID fieldID, TempSave_ENEMY_FIELD enemyData_perDay)
        {
            Vector3 spawnP = RegionDataManager.GetPosition_RegionField(fieldID, enemyData_perDay.SPAWN_POINT_TYPE, enemyData_perDay.INDEX_POSITION);

            Enemy enemy = GetUnusedEnemy();
            enemy.Init(enemyData);
            enemy.FIELD_ID = fieldID;
            enemy.INDEX_POSITION = enemyData_perDay.INDEX_POSITION;
            enemy.SPAWN_POINT_TYPE = enemyData_perDay.SPAWN_POINT_TYPE;
            enemy.characterStatus.SetStatus(enemyData_perDay.STATUS, enemyData_perDay.STATUS, CharacterType.ENEMY);
            enemy.SetLoots(enemyData_perDay.LOOTS);
            enemy.SetController(this);
            enemy.gameObject.name = StaticText.ENEMY_NAME_USED + enemy.GetID.ToString() + "_" + enemyData_perDay.INDEX_POSITION.ToString();
            enemy.gameObject.transform.position = spawnP;
            enemy.DefaultPos = spawnP;
            enemy.gameObject.SetActive(true);

            EnemySpawn?.Invoke(enemy);

            return enemy;
        }

        /// <summary>
        /// Unlike Spawn, uses the data's base enemyStatus, sets no spawn type, loots or DefaultPos,
        /// and does not record the enemy in usedEnemy_DICT.
        /// </summary>
        public Enemy SpawnEnemyQuick(EnemyData enemyData, FieldID fieldID, Vector2 spawnPosition, int indexPosition)
        {
            Enemy enemy = GetUnusedEnemy();
            enemy.Init(enemyData);
            enemy.FIELD_ID = fieldID;
            enemy.INDEX_POSITION = indexPosition;
            enemy.characterStatus.SetStatus(enemyData.enemyStatus, enemyData.enemyStatus, CharacterType.ENEMY);
            enemy.SetController(this);
            enemy.gameObject.name = StaticText.ENEMY_NAME_USED + enemy.GetID.ToString();
            enemy.gameObject.transform.position = spawnPosition;
            enemy.gameObject.SetActive(true);

            EnemySpawn?.Invoke(enemy);

            return enemy;
        }

        public void ReleaseEnemyAndUpdateTempData_LAST_REGION()
        {
            var region = RegionDataManager.LastDataRegion;
            ReleaseEnemyAndUpdateTempData(region);
        }

        /// <summary>
        /// Removes the region's fields from usedEnemy_DICT so SpawnEnemy_Field will spawn them
        /// again; the enemies themselves are not pooled here. A null region does nothing.
        /// </summary>
        void ReleaseEnemyAndUpdateTempData(RegionData tempData)
        {

            if (tempData == null) return;

            foreach (var data in tempData.regionSpawnPointDict)
            {
                ReleaseEnemyAndUpdateTempData_FIELD(data.Value.fieldID);
            }
        }

        void ReleaseEnemyAndUpdateTempData_FIELD(FieldID fieldID)
        {
            if (usedEnemy_DICT.ContainsKey(fieldID))
            {
                Debug.Log($"ReleaseEnemyAndUpdateTempData_FIELD Field ID : {fieldID}");
                usedEnemy_DICT.Remove(fieldID);
            }
        }

        #endregion spawn

        /// <summary>
        /// Show and Hide switch the root holding all instances together with the update pause flag.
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

        public bool IsActive => objectsRoot.gameObject.activeSelf;

        /// <summary>
        /// Builds the sorted list on first access if CreateObjectsPooling has not done so.
        /// </summary>
        public List<EnemyData> GetEnemyDataList
        {
            get
            {
                if (enemyDataList == null)
                {
                    FilterEnemyData();
                }
                return enemyDataList;
            }
        }

        /// <summary>
        /// Forgets every spawned field so each can be spawned again; active enemies stay where they
        /// are.
        /// </summary>
        public void ResetStatus()
        {
            usedEnemy_DICT.Clear();
        }
    }
}
