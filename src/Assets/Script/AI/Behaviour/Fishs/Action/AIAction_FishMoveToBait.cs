/*
 * Moves a fish toward the fishing bait and, once it lingers near the bait, hooks it with a chosen
 * FishDataSO. While FishingController holds a caught fish, Run only resets. Near the bait, the
 * fish waits a random 1.5 to 3 seconds before trying to hook. Otherwise it steers at the bait,
 * switching to a random direction for a second whenever it is outside its area. GetFish picks the
 * fish data from a two-entry chance list or by weather, after the snow spot may drop a quest fish.
 */
using System.Collections.Generic;
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Fish/MoveToBait", fileName = "AI_Action_Fish_MoveToBait")]
    public class AIActionFishMoveToBait : AIAction
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private Vector3 offsetPlayer;
        [Header("Level")]
        public List<FishDataSO> fishLevelSOList;

        public bool useChangeChest = false;
        public List<int> fishChestChange;

        private float delay;
        private float tmpDelay;
        private float delayStruggle;
        private float tDelayStruggle;
        private Vector2 rangeDelayStruggle;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            // A huge tmpDelay makes the first Run aim straight at the bait instead of waiting one
            // delay first.
            tmpDelay = 1000;
            delay = 1f;
            tDelayStruggle = 0;
            rangeDelayStruggle = new Vector2(1.5f, 3f);
            delayStruggle = Random.Range(rangeDelayStruggle.x, rangeDelayStruggle.y);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (FishingController.Instance.CatchFish != null)
            {
                Reset();
                return;
            }
            // Within 10 units the fish stops moving, because the return below skips steering for
            // as long as it stays near the bait.
            if (Vector3.Distance(FishingController.Instance.Bait.transform.position, enemy.POSITION) < 10f)
            {
                tDelayStruggle += Time.deltaTime;
                if (tDelayStruggle > delayStruggle)
                {
                    tDelayStruggle = 0;
                    rangeDelayStruggle = new Vector2(1.5f, 3f);
                    delayStruggle = Random.Range(rangeDelayStruggle.x, rangeDelayStruggle.y);
                    // The timer restarts even when another fish is already targeted, so this fish
                    // tries again after a new random wait.
                    if (FishingController.Instance.TargetingFish == null)
                    {
                        GetFish();
                        Reset();
                    }
                }
                return;
            }

            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            if (tmpDelay > delay)
            {
                // Gives the angle in degrees from the fish to the bait, which DegreeToVector2
                // turns into the move direction.
                var angle = (180 / Mathf.PI) * Mathf.Atan2(FishingController.Instance.Bait.transform.position.y - enemy.POSITION.y, FishingController.Instance.Bait.transform.position.x - enemy.POSITION.x);
                dir = DegreeToVector2(angle);
                if (!FishingController.Instance.IS_POSITION_IN_AREA(_enemy.POSITION, FishingController.Instance.GET_AREA_BY_INDEX(_enemy.INDEX_POSITION)))
                {
                    // Outside its area, the random direction is kept for one delay (one second)
                    // before the fish aims at the bait again.
                    tmpDelay = 0;
                    dir = FungsiJagat.GetRandomVectorDir();
                }
            }
            else
            {
                tmpDelay += Time.deltaTime;
            }
            Move(dir);
            SetDirection(dir);
        }

        private void GetFish()
        {
            enemy.POSITION = FishingController.Instance.Bait.transform.position;
            if (useChangeChest)
            {
                int idx = 0;
                // Random.Range with int bounds gives 1 to 100, so fishChestChange[0] is the
                // percent chance of index 0. With a value of 70, rolls of 71 to 100 pick index 1,
                // a 30 percent chance. Any count other than 2 uses index 0.
                if (fishChestChange.Count == 2 && Random.Range(1, 101) > fishChestChange[0])
                {
                    idx = 1;
                }
                FishingController.Instance.StartStruggle(enemy, fishLevelSOList[idx]);
                return;
            }

            // At the snow spot, the flying dragon fish is removed when the quest is missing,
            // AVAILABLE or COMPLETE, or TAKEN while the key item is already held. Remove changes
            // fishLevelSOList itself, so later picks from this action lack that fish too.
            if (FishingController.Instance.CurrentSpot.gameObject.name == "Spot-Snow")
            {
                QuestData quest = QuestDataManager.GET_QUEST_BY_ID(ChemistQuestEnum.ChemistQuestID.QUEST_LEANO_CONFESS_01);
                FishDataSO fish = fishLevelSOList.Find(x => x.ID == MiniGameEnum.FishID.FISH_FLYING_DRAGON_FISH);
                if (quest != null)
                {
                    switch (quest.GetQuestState)
                    {
                        case QuestEnum.QuestState.AVAILABLE:
                        case QuestEnum.QuestState.COMPLETE:
                            {
                                if (fish != null)
                                {
                                    fishLevelSOList.Remove(fish);
                                }
                            }
                            break;
                        case QuestEnum.QuestState.TAKEN:
                            {
                                if (PlayerData.GetTotalItem(ItemEnum.ItemID.KEY_ITEM_LEANO_CONFESS_01) > 0)
                                {
                                    if (fish != null)
                                    {
                                        fishLevelSOList.Remove(fish);
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    if (fish != null)
                    {
                        fishLevelSOList.Remove(fish);
                    }
                }
            }

            int idxTmp = 0;
            // Outside rain, only fish marked with NORMAL weather are candidates; in rain, every
            // fish left in the list can be picked. The int Random.Range excludes its top bound, so
            // idxTmp runs from 0 to the count minus one.
            if (WeatherManager.WEATHER_STATE != TimeEnum.WeatherState.RAIN)
            {
                List<FishDataSO> normals = new List<FishDataSO>();
                for (int i = 0; i < fishLevelSOList.Count; i++)
                {
                    if (fishLevelSOList[i].weatherState == TimeEnum.WeatherState.NORMAL)
                    {
                        normals.Add(fishLevelSOList[i]);
                    }
                }
                idxTmp = Random.Range(0, normals.Count);
                FishingController.Instance.StartStruggle(enemy, normals[idxTmp]);
            }
            else
            {
                idxTmp = Random.Range(0, fishLevelSOList.Count);
                FishingController.Instance.StartStruggle(enemy, fishLevelSOList[idxTmp]);
            }

        }
        /// <summary>
        /// Only the extra speed is removed; timers and direction stay as they are for the next Run.
        /// </summary>
        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }
    }
}
