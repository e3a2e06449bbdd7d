/*
 * Defines one step of an enemy's battle behaviour: an action, an animation and a set of
 * conditions, plus a link to the step that follows. Init either shares the serialized parts or
 * clones them, depending on the enemy's useOriginalSO flag, and initialises the next step, which
 * in turn initialises its own successor. Each frame the owner can check CanRun, call Run to drive
 * the action and the animation together, and watch IsFinished. Reset starts a post-action delay
 * that CalculateDelay counts down and that blocks CanRun until it expires. CLEAR releases the
 * parts, destroying only clones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    [Serializable]
    [CreateAssetMenu(menuName = "Battle/AI Logic", fileName = "AI_Logic_")]
    public class AILogic : ScriptableObject
    {
        #region Properties
        public AIAction GetAction => newAction;
        public bool UseVariation => useVariation;
        public AILogic NextLogic => newNextLogic;
        public bool IsHit => isHit;
        public bool IsEndure => isEndure;
        public List<AICondition> Condition => newConditions;
        public int Weight => weight;
        public AIAnimation GetAnimation => newAnimation;
        public bool ShowExclamation => showExclamation;
        public bool IsInvisible => isInvisible;
        public bool IsAttacking => isAttacking;
        #endregion
        /// <summary>
        /// Weight is exposed through the Weight property. logicType and weight are not read
        /// anywhere in this class.
        /// </summary>
        [Header("Type")]
        public GlobalEnum.LogicType logicType;
        public int weight;
        /// <summary>
        /// Set by Init. CLEAR uses it to decide between dropping references and destroying clones.
        /// </summary>
        private Enemy enemy;

        [Header("Settings")]
        [SerializeField]
        private float delayTimeAfterDoingAction;
        [SerializeField]
        private bool showExclamation = false;
        [SerializeField]
        private bool isInvisible = false;
        [SerializeField]
        private bool isAttacking = false;
        [SerializeField]
        private bool isHit = false;
        [SerializeField]
        private bool isEndure = false;

        [Header("Next")]
        [SerializeField]
        private AILogic nextLogic;
        /// <summary>
        /// When true, the next logic is drawn at random from nextLogicVariation and nextLogic is
        /// ignored.
        /// </summary>
        [SerializeField]
        private bool useVariation;
        [SerializeField]
        private List<AILogic> nextLogicVariation;

        [Header("Components")]
        [SerializeField]
        private AIAction action;
        [SerializeField]
        private AIAnimation animation;
        /// <summary>
        /// Serialized conditions. At runtime the code uses newConditions, which may be this very
        /// list or clones of its non-null entries.
        /// </summary>
        public List<AICondition> condition;

        /// <summary>
        /// Runtime parts created by Init. They are the originals when useOriginalSO is set and
        /// clones otherwise.
        /// </summary>
        private List<AICondition> newConditions;
        private AIAnimation newAnimation;
        private BattleAI battleAI;
        private AIAction newAction;
        private AILogic newNextLogic;
        /// <summary>
        /// Accumulates deltaTime in Run and is zeroed by Init and Reset.
        /// </summary>
        private float tempDuration = 0f;
        private float tempDelayTimeAfterDoingAction = 0f;

        /// <summary>
        /// Must run before Run, CanRun or IsFinished, because those calls read the parts created
        /// here.
        /// </summary>
        public void Init(Enemy _enemy, BattleAI _battleAI)
        {
            enemy = _enemy;
            battleAI = _battleAI;

            tempDuration = 0f;
            newAction = null;
            newAnimation = null;
            newNextLogic = null;
            newConditions = new List<AICondition>();
            tempDelayTimeAfterDoingAction = 0f;

            // Cloning gives each enemy its own action and animation state, so enemies built from
            // the same asset don't share frame counters. With useOriginalSO, all users share a
            // single copy.
            newAction = _enemy.useOriginalSO ? this.action : Instantiate(this.action);
            newAnimation = _enemy.useOriginalSO ? animation : Instantiate(animation);
            newAnimation.Init(_enemy);
            newAction.Init(_enemy);
            // The action is given the animation's loop duration. The two therefore need to be
            // initialised first, in this order.
            newAction.SetDuration(newAnimation.duration);

            // Null entries are skipped only when cloning. The shared list is used as it is, and
            // with useOriginalSO it is the serialized list itself.
            if (_enemy.useOriginalSO) newConditions = this.condition;
            else if (this.condition != null)
            {
                for (int i = 0; i < this.condition.Count; i++)
                {
                    if (this.condition[i] != null)
                        newConditions.Add(Instantiate(this.condition[i]));
                }
            }

            for (int i = 0; i < newConditions.Count; i++)
                newConditions[i].Setup();

            // Initialises the whole chain of successor logics.
            newNextLogic = RANDOM_NEXT_LOGIC(_enemy, _battleAI);
        }

        public AILogic GetRandomNextLogic()
        {
            return RANDOM_NEXT_LOGIC(enemy, battleAI);
        }

        /// <summary>
        /// Replaces newNextLogic with a freshly initialised successor, or null when neither
        /// nextLogic nor variations are set.
        /// </summary>
        private AILogic RANDOM_NEXT_LOGIC(Enemy _enemy, BattleAI _battleAI)
        {
            newNextLogic = null;

            // With useVariation set, the variation list is used even if nextLogic is null.
            if (nextLogic != null || useVariation)
            {
                if (useVariation)
                {
                    // Random.Range with int bounds excludes the maximum, so every index in the
                    // list can be drawn with equal chance.
                    int rand = UnityEngine.Random.Range(0, nextLogicVariation.Count);
                    newNextLogic = (_enemy.useOriginalSO) ? nextLogicVariation[rand] : Instantiate(nextLogicVariation[rand]);
                }
                else newNextLogic = (_enemy.useOriginalSO) ? nextLogic : Instantiate(nextLogic);

                newNextLogic.Init(_enemy, _battleAI);
            }

            return newNextLogic;
        }

        /// <summary>
        /// Checks only the delay countdown and ignores the conditions.
        /// </summary>
        public bool CanRunAfterDelay()
        {
            return tempDelayTimeAfterDoingAction <= 0f;
        }

        /// <summary>
        /// Blocked while the post-action delay is running. Otherwise every condition must pass,
        /// checked in list order and stopping at the first failure; an empty list passes.
        /// </summary>
        public bool CanRun(Enemy _enemy, PlayerCharacter _player)
        {
            if (tempDelayTimeAfterDoingAction > 0f) return false;
            for (int i = 0; i < Condition.Count; i++)
            {
                if (!Condition[i].Fulfilled(_enemy, _player))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing if Init has not created the action and the animation.
        /// </summary>
        public void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (newAction == null || newAnimation == null) return;

            newAction.Run(_enemy, _player);
            newAnimation.Run(_enemy, _player);

            // Keeps the battle controller's list of enemies moving toward the player in step with
            // the current action, adding or removing this enemy every frame.
            if (newAction is IActionTowardToPlayer)
            {
                BattleController.Instance.AddListMovingTowardToPlayer(_enemy);
            }
            else
            {
                BattleController.Instance.ReleaseListMovingTowardToPlayer(_enemy);
            }

            // Reported on every call once the animation has finished, not just the first time.
            if (newAnimation.IsFinished())
            {
                _enemy.battleAI.AddTriggeredLogic(this);
            }

            tempDuration += Time.deltaTime;
            return;
        }

        /// <summary>
        /// Call every frame so a delay started by Reset expires. Example: a 0.5 s delay at 60
        /// frames per second clears after about 30 calls.
        /// </summary>
        public void CalculateDelay()
        {
            if (tempDelayTimeAfterDoingAction > 0f)
                tempDelayTimeAfterDoingAction -= Time.deltaTime;
        }

        public bool IsFinished()
        {
            return newAnimation.IsFinished();
        }

        /// <summary>
        /// Puts the logic back to its starting state and starts the post-action delay, so CanRun
        /// stays false until CalculateDelay has run it down. The reset also carries down the chain
        /// through newNextLogic.
        /// </summary>
        public void Reset()
        {
            tempDuration = 0f;
            // Starts the delay countdown read by CanRun.
            tempDelayTimeAfterDoingAction = delayTimeAfterDoingAction;

            if (newAction != null) newAction.Reset();
            if (newAnimation != null) newAnimation.Reset();

            if (Condition != null && Condition.Count > 0)
            {
                for (int i = 0; i < Condition.Count; i++)
                    Condition[i].Reset();
            }

            // Only the successor chosen by Init or GetRandomNextLogic is reset. Other variations
            // are not affected.
            if (newNextLogic != null) newNextLogic.Reset();

            return;
        }

        /// <summary>
        /// Call Init again before reusing the logic after this.
        /// </summary>
        public void CLEAR()
        {
            // The parts are shared assets here, so only the references are dropped. Destroying
            // them would affect every enemy that uses the same asset.
            if (enemy != null && enemy.useOriginalSO)
            {
                newAction = null;
                newAnimation = null;
                newConditions = new List<AICondition>();
                newNextLogic = null;
                return;
            }

            if (newAction != null)
            {
                Destroy(newAction);
            }

            if (newAnimation != null)
            {
                Destroy(newAnimation);
            }

            if (Condition != null && Condition.Count > 0)
            {
                for (int i = (Condition.Count - 1); i >= 0; i--)
                {
                    Destroy(Condition[i]);
                }
            }

            if (newNextLogic != null)
            {
                Destroy(newNextLogic);
            }

            newAction = null;
            newAnimation = null;
            // Condition refers to newConditions. On this path that is the list of clones, so the
            // serialized list is not emptied.
            Condition.Clear();
            newNextLogic = null;
        }
    }
}
