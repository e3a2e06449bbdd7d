/*
 * Runs a hooked fish during the fishing mini-game by splitting the work between a decision timer
 * and a per-frame mover. Behavior() writes the fish's mood to FishingController.Instance.BEHAVIOR
 * on a randomized cooldown, drawing from the selected fish level's weighted chance tables, and
 * ends counters with a rest. Run then reads the controller's COMBAT value together with that mood
 * to choose a movement mode. Each mode re-rolls a heading on a short delay, clamps it at the
 * spot's vertical limits and sets ExtraSpeed. The fatigue clock tDurationPlaying advances only in
 * ROLL.
 */
using DG.Tweening;
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Random = UnityEngine.Random;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Fish_Struggle", menuName = "Battle/AI Action/Fish/Struggle")]
    public class AIActionFishStruggle : AIAction 
    {
        /// <summary>
        /// Current movement mode. It is changed only through STATE, so switching modes forces an
        /// immediate new heading.
        /// </summary>
        private StruggleState state;

        private enum StruggleState
        {
            IDLE,
            MOVE_TO_MC,
            COUNTER
        }

        [SerializeField]
        private float extraSpeed_Roll;
        [SerializeField]
        private float extraSpeed_RollCounter;
        [SerializeField]
        private float extraSpeed_Counter;

        /// <summary>
        /// Seconds accumulated toward the next mood decision, compared against nextColddown in
        /// Behavior.
        /// </summary>
        [HeaderAttribute("Behavior")]
        private float tColdDown;
        private float nextColddown;

        /// <summary>
        /// Seconds subtracted from both ends of the struggle cooldown range once the fish is tired,
        /// which shortens its counters.
        /// </summary>
        private float penaltyTimeStruggle;

        private readonly List<Direction> listDirectionCanMoved_counter = new List<Direction>() { 
            Direction.Right, 
            Direction.RightBottom, 
            Direction.TopRight 
        };

        /// <summary>
        /// Single-choice overrides used when the fish is above limitLineY.x or below limitLineY.y.
        /// The top lists point downward and the bottom lists point upward, and each keeps its
        /// mode's horizontal side.
        /// </summary>
        private readonly List<Direction> listDirectionRestrictedTop_counter = new List<Direction>() { 
            Direction.RightBottom 
        };

        private readonly List<Direction> listDirectionRestrictedBottom_counter = new List<Direction>() { 
            Direction.TopRight 
        };

        private readonly List<Direction> listDirectionRestrictedTop_moveToMC = new List<Direction>() { 
            Direction.BottomLeft 
        };

        private readonly List<Direction> listDirectionRestrictedBottom_moveToMC = new List<Direction>() { 
            Direction.LeftTop 
        };

        private readonly List<Direction> listDirectionCanMoved_idle = new List<Direction>() { 
            Direction.Top, 
            Direction.Bottom 
        };

        /// <summary>
        /// Range in seconds (0.3 to 1) for the wait between heading re-rolls; all three movement
        /// modes use it, not only counter.
        /// </summary>
        private readonly Vector2 rangeDelayFindNewDirection_counter = new Vector2(0.3f, 1f);

        private Direction counterDir;
        private Direction moveToMCDir;
        private Direction idleDir;
        /// <summary>
        /// tmpDelay counts up from the last re-roll and delay is the current wait. All modes share
        /// them, which is why STATE pushes tmpDelay past any delay on a mode change.
        /// </summary>
        private float tmpDelay;
        private float delay;
        /// <summary>
        /// Fatigue clock: seconds spent in ROLL, capped at the level's DurationPlaying. The first
        /// half uses the fresh chance table and the second half the tired one, and at the cap the
        /// fish is held IDLE.
        /// </summary>
        private float tDurationPlaying;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);

            // Starts calm, and the first decision comes once tColdDown passes 1 second.
            FishingController.Instance.BEHAVIOR = MiniGameEnum.FishBehavior.IDLE;

            tColdDown = 0;
            nextColddown = 1;

            tmpDelay = 0f;
            delay = 0.5f;

            dir = FungsiJagat.GetVectorFromDirection(Direction.Right);
        }

        public override void Setup()
        {
            base.Setup();

            // Only the fatigue clock restarts per activation; the decision timer and the mood
            // carry over.
            tDurationPlaying = 0f;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // The mood decision runs before movement, so a change made this frame already selects
            // the mode and speed below.
            Behavior();

            //Struggle
            switch (FishingController.Instance.COMBAT)
            {
                case MiniGameEnum.FishCombat.ROLL:
                    STATE(StruggleState.MOVE_TO_MC);
                    MoveToMC2(_player);

                    if (FishingController.Instance.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                    {
                        if (enemy.ExtraSpeed != extraSpeed_RollCounter)
                            enemy.ExtraSpeed = extraSpeed_RollCounter;
                    }
                    else
                    {
                        if (enemy.ExtraSpeed != extraSpeed_Roll)
                            enemy.ExtraSpeed = extraSpeed_Roll;
                    }
                    break;
                case MiniGameEnum.FishCombat.RELEASE:

                    if (FishingController.Instance.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                    {
                        STATE(StruggleState.COUNTER);
                        Counter(_player);

                        if (enemy.ExtraSpeed != extraSpeed_Counter)
                        {
                            enemy.ExtraSpeed = extraSpeed_Counter;

                        }
                            
                    }
                    else
                    {
                        // IDLE leaves ExtraSpeed untouched, so the speed last set by ROLL or
                        // COUNTER remains.
                        STATE(StruggleState.IDLE);
                        Idle(_player);
                    }
                    break;
                // Any other combat value gives the fish no Move call this frame.
                default:
                    break;
            }
        }

        private void STATE(StruggleState _state)
        {
            // tmpDelay = 1000 exceeds any delay (at most 1 second), so the new mode re-rolls its
            // heading on its first frame. Re-entering the same state keeps the running timer.
            if (state != _state)
            {
                state = _state;
                tmpDelay = 1000f;
            }
        }

        private void Behavior()
        {
            if (tColdDown > nextColddown)
            {
                MiniGameEnum.FishBehavior beh = MiniGameEnum.FishBehavior.IDLE;

                if (tDurationPlaying < FishingController.Instance.SelectedFishLevel.DurationPlaying)
                {
                    // Here an expiring counter becomes a forced IDLE lasting the level's
                    // DelayForCounter, with no roll; the early return skips the chance tables.
                    if (FishingController.Instance.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                    {
                        FishingController.Instance.BEHAVIOR = MiniGameEnum.FishBehavior.IDLE;

                        BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.TIRED, enemy.transform, new Vector3(2f, 36f, 0f), 1, false);

                        tColdDown = 0f;
                        nextColddown = FishingController.Instance.SelectedFishLevel.DelayForCounter;

                        return;
                    }

                    // Example: with DurationPlaying 20 s, a fatigue clock below 10 s uses the
                    // fresh table and 10 s or more uses the tired one.
                    if (tDurationPlaying < (FishingController.Instance.SelectedFishLevel.DurationPlaying / 2f))
                        BehaviorWhileNoTired(beh);
                    else
                        BehaviorWhileTired(beh);

                    tColdDown = 0f;
                }
                else
                {
                    // At or past the cap the fish is held IDLE. tColdDown is not reset, so this
                    // runs every frame, and ChangeBehavior does nothing once the mood is IDLE.
                    ChangeBehavior(beh);
                }
            }
            else
            {
                tColdDown += Time.deltaTime;
            }
        }

        private void BehaviorWhileNoTired(MiniGameEnum.FishBehavior beh) 
        {
            // Weighted draw, for example IDLE 3 and COUNTER 1: sum is 4 and rnd falls in 1..4
            // because the integer max is exclusive. Values 1 to 3 land in IDLE's bucket (0,3] and
            // 4 lands in COUNTER's (3,4]. Buckets follow the table's enumeration order, and with
            // all weights 0 none matches and beh stays IDLE.
            int sum = 0;
            foreach (KeyValuePair<MiniGameEnum.FishBehavior, int> behaviorVal in FishingController.Instance.SelectedFishLevel.FishChanceWhileNoTired)
            {
                sum += behaviorVal.Value;
            }

            int rnd = UnityEngine.Random.Range(1, sum + 1);
            int tmpRnd = 0;
            foreach (KeyValuePair<MiniGameEnum.FishBehavior, int> behaviorVal in FishingController.Instance.SelectedFishLevel.FishChanceWhileNoTired)
            {
                if (rnd > tmpRnd && rnd <= (tmpRnd + behaviorVal.Value))
                    beh = behaviorVal.Key;
                tmpRnd += behaviorVal.Value;
            }

            ChangeBehavior(beh);

            // The next wait depends on the chosen mood. The struggle range sets how long a counter
            // lasts before the forced rest, and the idle range sets the time until the next roll.
            if (FishingController.Instance.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                nextColddown = UnityEngine.Random.Range(FishingController.Instance.SelectedFishLevel.ColdDownDecisionsStruggle.x, FishingController.Instance.SelectedFishLevel.ColdDownDecisionsStruggle.y);
            else
                nextColddown = UnityEngine.Random.Range(FishingController.Instance.SelectedFishLevel.ColdDownDecisionsIdle.x, FishingController.Instance.SelectedFishLevel.ColdDownDecisionsIdle.y);
        }

        private void BehaviorWhileTired(MiniGameEnum.FishBehavior beh)
        {
            int sum = 0;
            foreach (KeyValuePair<MiniGameEnum.FishBehavior, int> behaviorVal in FishingController.Instance.SelectedFishLevel.FishChanceWhileTired)
            {
                sum += behaviorVal.Value;
            }

            int rnd = Random.Range(1, sum + 1);
            int tmpRnd = 0;
            foreach (KeyValuePair<MiniGameEnum.FishBehavior, int> behaviorVal in FishingController.Instance.SelectedFishLevel.FishChanceWhileTired)
            {
                if (rnd > tmpRnd && rnd <= (tmpRnd + behaviorVal.Value))
                    beh = behaviorVal.Key;
                tmpRnd += behaviorVal.Value;
            }

            ChangeBehavior(beh);

            // Example: a struggle range of (1, 3) with a 0.5 penalty becomes (0.5, 2.5), so tired
            // counters end sooner.
            penaltyTimeStruggle = FishingController.Instance.SelectedFishLevel.PenaltyStruggleTime;

            if (FishingController.Instance.BEHAVIOR == MiniGameEnum.FishBehavior.COUNTER)
                nextColddown = UnityEngine.Random.Range(
                    FishingController.Instance.SelectedFishLevel.ColdDownDecisionsStruggle.x - penaltyTimeStruggle,
                    FishingController.Instance.SelectedFishLevel.ColdDownDecisionsStruggle.y - penaltyTimeStruggle);
            else
                nextColddown = UnityEngine.Random.Range(FishingController.Instance.SelectedFishLevel.ColdDownDecisionsIdle.x, FishingController.Instance.SelectedFishLevel.ColdDownDecisionsIdle.y);
        }

        private void ChangeBehavior(MiniGameEnum.FishBehavior beh)
        {
            // Effects play only on an actual change: a ripple and an ANGRY emoticon when a counter
            // starts, and a TIRED emoticon otherwise.
            if (FishingController.Instance.BEHAVIOR != beh)
            {
                FishingController.Instance.BEHAVIOR = beh;

                if (beh == MiniGameEnum.FishBehavior.COUNTER)
                {
                    BattleController.Instance.particlePoolingController.SpawnParticle(ParticleID.particle_water_RippleStruggle, enemy.POSITION, new Vector3(5f, 7f, 0f), Vector3.zero, 22);
                    BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.ANGRY, enemy.transform, new Vector3(2f, 36f, 0f), 1, false);

                }
                else
                {
                    BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.TIRED, enemy.transform, new Vector3(2f, 36f, 0f), 1, false);
                }
            }
        }

        private void MoveToMC2(PlayerCharacter _player)
        {
            // Only this mode advances the fatigue clock, so time spent in RELEASE never tires the
            // fish.
            if (tDurationPlaying < FishingController.Instance.SelectedFishLevel.DurationPlaying)
                tDurationPlaying += Time.deltaTime;

            tmpDelay += Time.deltaTime;

            if (tmpDelay > delay)//get new direction
            {
                // The heading comes from the level's ListDirectionCanMoved_ToMC, and the vertical
                // limits may then replace it. A splash sound plays at the player on every re-roll.
                moveToMCDir = FishingController.Instance.SelectedFishLevel.ListDirectionCanMoved_ToMC[Random.Range(0, FishingController.Instance.SelectedFishLevel.ListDirectionCanMoved_ToMC.Count)];
                RestrictMovementMoveToMC();

                dir = FungsiJagat.GetVectorFromDirection(moveToMCDir);

                tmpDelay = 0f;
                delay = Random.Range(rangeDelayFindNewDirection_counter.x, rangeDelayFindNewDirection_counter.y);

                Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Water_SplashHeavy, PlayerCharacter.Instance.gameObject);
            }

            // Between re-rolls the stored dir is reused every frame.
            Move(dir);// stay in same direction
            SetDirection(dir);
        }

        private void Counter(PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;

            if (tmpDelay > delay)//get new direction
            {
                counterDir = listDirectionCanMoved_counter[Random.Range(0, listDirectionCanMoved_counter.Count)];
                RestrictMovementCounter();

                dir = FungsiJagat.GetVectorFromDirection(counterDir);

                tmpDelay = 0f;
                delay = Random.Range(rangeDelayFindNewDirection_counter.x, rangeDelayFindNewDirection_counter.y);
            }

            Move(dir);// stay in same direction
            SetDirection(dir);
        }

        private void Idle(PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;

            if (tmpDelay > delay)//get new direction
            {
                idleDir = listDirectionCanMoved_idle[Random.Range(0, listDirectionCanMoved_idle.Count)];
                RestrictMovementIdle();

                dir = FungsiJagat.GetVectorFromDirection(idleDir);

                tmpDelay = 0f;
                delay = Random.Range(rangeDelayFindNewDirection_counter.x, rangeDelayFindNewDirection_counter.y);
            }

            Move(dir);// stay in same direction
            SetDirection(dir);
        }

        /// <summary>
        /// Limits are checked only at a re-roll, so the fish can drift past a limit for up to one
        /// delay. Above limitLineY.x it turns down and below limitLineY.y it turns up; inside the
        /// band the random pick stands.
        /// </summary>
        private void RestrictMovementIdle()
        {
            if (enemy.POSITION.y > FishingController.Instance.CurrentSpot.limitLineY.x)
            {
                idleDir = Direction.Bottom;
                return;
            }
            
            if (enemy.POSITION.y < FishingController.Instance.CurrentSpot.limitLineY.y)
            {
                idleDir = Direction.Top;
                return;
            }
        }

        private void RestrictMovementCounter()
        {
            if (enemy.POSITION.y > FishingController.Instance.CurrentSpot.limitLineY.x)
            {
                counterDir = listDirectionRestrictedTop_counter[Random.Range(0, listDirectionRestrictedTop_counter.Count)];
                return;
            }
            
            if (enemy.POSITION.y < FishingController.Instance.CurrentSpot.limitLineY.y)
            {
                counterDir = listDirectionRestrictedBottom_counter[Random.Range(0, listDirectionRestrictedBottom_counter.Count)];
                return;
            }
        }

        private void RestrictMovementMoveToMC()
        {
            if (enemy.POSITION.y > FishingController.Instance.CurrentSpot.limitLineY.x)
            {
                moveToMCDir = listDirectionRestrictedTop_moveToMC[Random.Range(0, listDirectionRestrictedTop_moveToMC.Count)];
                return;
            }
            
            if (enemy.POSITION.y < FishingController.Instance.CurrentSpot.limitLineY.y)
            {
                moveToMCDir = listDirectionRestrictedBottom_moveToMC[Random.Range(0, listDirectionRestrictedBottom_moveToMC.Count)];
                return;
            }
        }

        /// <summary>
        /// Clears the speed bonus so it does not carry into the next action.
        /// </summary>
        public override void Reset()
        {
            enemy.ExtraSpeed = 0f;
        }
    }
}
