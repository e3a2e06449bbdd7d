/*
 * Chooses and runs an enemy's behaviour each frame from a list of AILogic assets. Init clears the
 * state, then either uses each logic directly or instantiates a copy of it, depending on the
 * enemy's useOriginalSO flag, and initialises each one against the enemy and this component.
 * UPDATE ticks timers, keeps or replaces the current logic and may drop player targeting when the
 * player is far away. A DIED logic takes over once the enemy is dead. FORCE logics are chosen by
 * highest weight, chained next logics or variations follow a finished logic, and NORMAL logics are
 * drawn by weighted random. SetCurrentLogic is where the current logic is swapped and where its
 * action, sound, dust and attack-collider lists are wired onto the enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ChemistBattleAI
{
    public class BattleAI : MonoBehaviour
    {
        /// <summary>
        /// The authored list. Only the working copies in tmpListLogic are actually evaluated and
        /// run.
        /// </summary>
        [SerializeField]
        protected List<AILogic> listLogic;
        private Enemy _enemy;
        protected PlayerCharacter _player;

        protected AILogic currentAILogic;
        protected List<AILogic> tmpListLogic;

        /// <summary>
        /// Logic names recorded by AddTriggeredLogic, with no duplicates. LogicNameContains queries
        /// this list.
        /// </summary>
        protected List<string> hasTriggeredAILogic;
        /// <summary>
        /// Positions in tmpListLogic that match, entry for entry, the running totals in weights.
        /// Both lists are filled by FindNormalLogic.
        /// </summary>
        protected List<int> listIndexWeight;
        /// <summary>
        /// Running totals of NORMAL logic weights, used for weighted random selection.
        /// </summary>
        protected List<int> weights;

        private bool isDied;
        /// <summary>
        /// Seconds that must pass after an exclamation before range loss can clear this enemy's
        /// targeting.
        /// </summary>
        private float delayTargeting = 3.5f;
        private EnemyPoolingController controller;

        private float tDelayTargeting;

        private float lifetime;
        private float rangeCheckPlayer = 300f;
        public float testDistance;

        /// <summary>
        /// The getter returns the working copies, but the setter replaces the authored list, which
        /// only takes effect on the next Init.
        /// </summary>
        public List<AILogic> ListLogic
        {
            get
            {
                return tmpListLogic;
            }
            set
            {
                listLogic = value;
            }
        }

        public List<string> HasTriggeredAILogic
        {
            get
            {
                return hasTriggeredAILogic;
            }
        }

        public AILogic CurrentAILogic
        {
            get
            {
                return currentAILogic;
            }
        }

        public bool IsDied
        {
            set
            {
                isDied = value;
            }
        }

        /// <summary>
        /// Lifetime grows only while the enemy's data has isUseLifetime set, and CLEAR resets it to
        /// zero.
        /// </summary>
        public float LIFETIME { get { return lifetime; } }  

        void Awake()
        {
            
        }

        // Use this for initialization
        [ContextMenu("INIT")]
        public void Init()
        {
            CLEAR();

            _enemy = gameObject.GetComponent<Enemy>();
            _player = PlayerCharacter.Instance;
            controller = BattleController.Instance.enemyPoolingController;

            for (int a = 0; a < listLogic.Count; a++)
            {
                AILogic logic;
                // With useOriginalSO the shared asset itself is used. Otherwise Instantiate gives
                // this enemy its own copy, so calls such as Reset and CLEAR on it do not touch the
                // asset.
                if (_enemy.useOriginalSO)
                {
                    logic = listLogic[a];
                }
                else
                {
                    logic = Instantiate(listLogic[a]);
                }

                tmpListLogic.Add(logic);
                // Indexing by a is valid because CLEAR emptied tmpListLogic before this loop
                // began.
                tmpListLogic[a].Init(_enemy, this);
            }
            // Starting at the full delay means range loss can clear targeting without waiting
            // first.
            tDelayTargeting = delayTargeting;
            // Leaves no current logic, so the first UPDATE goes straight to FindNormalLogic.
            SetCurrentLogic(null);
            isDied = false;
        }

        private void Calculate()
        {
            if (_enemy.Data.isUseLifetime)
            {
                lifetime += Time.deltaTime;
            }

            if (tDelayTargeting < delayTargeting)
            {
                // Counts up only until it reaches the cap. SetCurrentLogic sets it back to zero
                // when an exclamation is shown.
                tDelayTargeting += Time.deltaTime;
            }

            if (tmpListLogic == null || tmpListLogic.Count == 0)
                return;

            for (int a = 0; a < tmpListLogic.Count; a++)
            {
                // Every logic's own delay ticks each frame, not just the current one's.
                tmpListLogic[a].CalculateDelay();
            }
        }

        public void UPDATE()
        {
            // The order matters: timers first, then logic selection and running, then the range
            // check, which sees whatever logic was just chosen.
            Calculate();
            CheckCurrentLogic();
            CheckRangeMC();
        }

        /// <summary>
        /// Returns the first logic in list order whose IsHit is true, or null if there is none.
        /// </summary>
        public AILogic GetAILogicHit()
        {
            for (int a = 0; a < tmpListLogic.Count; a++)
            {
                if (tmpListLogic[a].IsHit)
                    return tmpListLogic[a];
            }
            return null;
        }

        private void CheckCurrentLogic()
        {
            if (currentAILogic != null)
            {
                if (!isDied)
                {
                    if (FindDiedLogic())
                    {
                        // isDied latches so that FindDiedLogic is only tried once; the IsDied
                        // setter can clear it.
                        isDied = true;
                    }
                    else
                    {
                        if (currentAILogic.logicType != GlobalEnum.LogicType.SPECIAL)
                        {
                            // A logic that chains into a next logic while invisible cannot be
                            // interrupted by a FORCE logic; NEXT logics are also never checked
                            // here.
                            if (currentAILogic.NextLogic == null || !currentAILogic.IsInvisible)
                            {
                                if (currentAILogic.logicType != GlobalEnum.LogicType.NEXT)
                                {
                                    FindForceLogic();
                                }
                            }
                        }
                    }
                }

                if (!currentAILogic.IsFinished())
                { 
                    bool canRun = false;

                    // SPECIAL, NEXT and DIED logics run for as long as they are unfinished. FORCE
                    // logics wait for their delay, and every other type must pass CanRun each
                    // frame.
                    if(currentAILogic.logicType == GlobalEnum.LogicType.SPECIAL ||
                        currentAILogic.logicType == GlobalEnum.LogicType.NEXT ||
                        currentAILogic.logicType == GlobalEnum.LogicType.DIED)
                    {
                        canRun = true;
                    }
                    else if(currentAILogic.logicType == GlobalEnum.LogicType.FORCE)                   
                    {
                        if(currentAILogic.CanRunAfterDelay())
                            canRun = true;
                    }
                    else if (currentAILogic.CanRun(_enemy, _player))
                    {
                        canRun = true;
                    }

                    if (canRun)
                    { 
                        currentAILogic.Run(_enemy, _player);
                        return;
                    }
                }
            }

            // Reached when there is no current logic, or it has finished, or it may not run this
            // frame.
            weights.Clear();
            listIndexWeight.Clear();

            if (currentAILogic != null)
            {
                // A chain or variation takes priority over FORCE and NORMAL selection, but only
                // while the enemy is alive.
                if (currentAILogic.NextLogic != null || currentAILogic.UseVariation)
                {
                    if (!_enemy.IS_DIED)
                    {
                        SetCurrentLogic(currentAILogic.GetRandomNextLogic());
                        return;
                    }
                }

                if (!FindForceLogic())
                {
                    FindNormalLogic();
                }
            }
            else
            {
                FindNormalLogic();
            }
        }

        private void CheckRangeMC()
        {
            if (currentAILogic == null)
                return;

            // Stored in a public field, so the distance can be read from outside this component.
            testDistance = Vector3.Distance(_player.POSITION, _enemy.POSITION);

            // All four conditions must hold: distance over rangeCheckPlayer, not attacking, the
            // controller records this enemy as targeting, and the delay has elapsed. When they do,
            // targeting is removed and a question mark is shown.
            if (testDistance > rangeCheckPlayer && !currentAILogic.IsAttacking && controller.IsHaveDataEnemiesTargeting(_enemy) && tDelayTargeting >= delayTargeting)
            {
                controller.DeleteEnemiesTargeting(_enemy);
                // The offset moves the emoticon 0.1 further toward negative z than the head
                // offset.
                BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.QUESTIONMARK, _enemy.enemyAnimation.transform, (_enemy.HeadOffset + new Vector3(0, 0, -0.1f)), 1, false);
            }
        }

        /// <summary>
        /// Clears the current logic without resetting it, so the next UPDATE picks a new logic
        /// through FindNormalLogic.
        /// </summary>
        public void RefreshLogic()
        {
            this.currentAILogic = null;
        }

        private bool FindDiedLogic()
        {
            for (int a = 0; a < tmpListLogic.Count; a++)
            {
                // Selects the first DIED logic in list order, but only once the enemy reports
                // IS_DIED.
                if (tmpListLogic[a].logicType == GlobalEnum.LogicType.DIED && _enemy.IS_DIED)
                {
                    weights.Clear();
                    listIndexWeight.Clear();

                    SetCurrentLogic(tmpListLogic[a]);
                    return true;
                }
            }
            return false;
        }

        private bool FindForceLogic()
        {
            // This line reads currentAILogic, so it needs a non-null current logic. A replacement
            // is considered only when the current logic is a FORCE logic that has finished or
            // whose enemy has died, or when it is a NORMAL logic.
            if ((currentAILogic.logicType == GlobalEnum.LogicType.FORCE && (currentAILogic.IsFinished() || _enemy.IS_DIED)) || currentAILogic.logicType == GlobalEnum.LogicType.NORMAL)
            {
                int weight = -1;
                int selectedIndex = 0;

                for (int a = 0; a < tmpListLogic.Count; a++)
                {
                    // The strict comparison keeps the earliest logic among equal weights. Starting
                    // at -1 lets a weight of 0 still qualify.
                    if(tmpListLogic[a].CanRun(_enemy, _player) && tmpListLogic[a].logicType == GlobalEnum.LogicType.FORCE && weight < tmpListLogic[a].Weight)
                    {
                        weight = tmpListLogic[a].Weight;
                        selectedIndex = a;
                    }                
                }

                if (weight != -1)
                {
                    weights.Clear();
                    listIndexWeight.Clear();

                    SetCurrentLogic(tmpListLogic[selectedIndex]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: runnable NORMAL weights 2, 3 and 5 give running totals [2, 5, 10], and value
        /// falls in 0..9. Values 0–1 pick the first logic, 2–4 the second and 5–9 the third. With
        /// no runnable NORMAL logic, the total is 0, Range(0, 0) returns 0, the loop is empty, and
        /// the current logic is left unchanged.
        /// </summary>
        private void FindNormalLogic()
        {

            int weight = 0;

            for (int a = 0; a < tmpListLogic.Count; a++)
            {
                if (tmpListLogic[a].CanRun(_enemy, _player))
                {
                    if(tmpListLogic[a].logicType == GlobalEnum.LogicType.NORMAL)
                    {
                        weight += tmpListLogic[a].Weight;
                        weights.Add(weight);
                        listIndexWeight.Add(a);
                    }
                }
            }

            int value = UnityEngine.Random.Range(0, weight);

            for (int a = 0; a < weights.Count; a++)
            {
                if (value < weights[a])
                {
                    SetCurrentLogic(tmpListLogic[listIndexWeight[a]]);
                    break;
                }
            }

            if (weights.Count > tmpListLogic.Count)
            {
                weights.Clear();
                listIndexWeight.Clear();
            }
        }

        /// <summary>
        /// Lets code outside this component put any logic in charge. It goes through the same
        /// wiring as internal selection.
        /// </summary>
        public void SetSpecialLogic(AILogic _specialLogic)
        {
            SetCurrentLogic(_specialLogic);
        }

        private void SetCurrentLogic(AILogic selectedLogic)
        {
            // The outgoing logic is reset only when it is replaced by a non-null logic; setting
            // null leaves it as it was.
            if (currentAILogic != null && selectedLogic != null)
                ResetCurrentLogic();

            currentAILogic = selectedLogic;
            if (currentAILogic == null)
                return;

            // A logic with no action is dropped, which leaves the enemy with no current logic.
            if (currentAILogic.GetAction == null)
            {
                currentAILogic = null;
                return;
            }

            currentAILogic.GetAction.Setup();

            // The exclamation appears only if the logic asks for it, this enemy is not already
            // targeting, and the controller accepts it. Showing it restarts the targeting delay.
            if(currentAILogic.ShowExclamation && !controller.IsHaveDataEnemiesTargeting(_enemy) && controller.AddEnemiesTargeting(_enemy))
            {             
                BattleController.Instance.emoticonPoolingController.Spawn(GlobalEnum.EmoticonIDEnum.EXCLAMATIONMARK, _enemy.enemyAnimation.transform, (_enemy.HeadOffset + new Vector3(0, 0, -0.1f)), 1, false);
                tDelayTargeting = 0f;
            }

            // The enemy's invisibility mirrors the newly selected logic.
            _enemy.IsInvisible = selectedLogic.IsInvisible;

            if (_enemy.enemySfx != null)
            {
                _enemy.enemySfx.SetList(currentAILogic.GetAnimation.listSfxPerFrame);
            }

            if (_enemy.enemyDust != null)
            {
                _enemy.enemyDust.SetList(currentAILogic.GetAnimation.listEnemyDustSetting);
            }

            if (_enemy.enemyColliderAttack != null)
            {
                _enemy.enemyColliderAttack.SetList(currentAILogic.GetAnimation.listColliderSetting);
            }

        }

        private void ResetCurrentLogic()
        {
            currentAILogic.Reset();
            if (_enemy.enemySfx != null)
            {
                _enemy.enemySfx.Reset();
            }
            if (_enemy.enemyDust != null)
            {
                _enemy.enemyDust.Reset();
            }
            if (_enemy.enemyColliderAttack != null)
            {
                _enemy.enemyColliderAttack.Reset();
            }
        }

        /// <summary>
        /// Stores the logic's name exactly as it is, ignoring names already present.
        /// </summary>
        public void AddTriggeredLogic(AILogic logic)
        {
            string tmp = logic.name;
            if (!hasTriggeredAILogic.Contains(tmp))
            {
                hasTriggeredAILogic.Add(tmp);
            }
        }

        /// <summary>
        /// Looks up the name with "(Clone)" appended, which is the suffix Unity gives to objects
        /// made with Instantiate.
        /// </summary>
        public void RemoveTriggerLogic(AILogic logic)
        {
            if (!hasTriggeredAILogic.Contains(logic.name + "(Clone)")) return;

            hasTriggeredAILogic.Remove(logic.name + "(Clone)");
        }

        public bool LogicNameContains(string logicName)
        {
            return hasTriggeredAILogic.Contains(logicName);
        }

        /// <summary>
        /// Calls CLEAR on each working logic before discarding it. The lists are created on first
        /// use and emptied on later calls.
        /// </summary>
        public void CLEAR()
        {
            lifetime = 0;

            isDied = false;
            if (tmpListLogic == null)
            {
                tmpListLogic = new List<AILogic>();
            }
            else
            {
                for (int a = 0; a < tmpListLogic.Count; a++)
                {
                    tmpListLogic[a].CLEAR();
                }
                tmpListLogic.Clear();
            }

            if (hasTriggeredAILogic == null)
            {
                hasTriggeredAILogic = new List<string>();
            }
            else
            {
                hasTriggeredAILogic.Clear();
            }

            if (listIndexWeight == null)
            {
                listIndexWeight = new List<int>();
            }
            else
            {
                listIndexWeight.Clear();
            }

            if (weights == null)
            {
                weights = new List<int>();
            }
            else
            {
                weights.Clear();
            }

            currentAILogic = null;
        }
    }

}
