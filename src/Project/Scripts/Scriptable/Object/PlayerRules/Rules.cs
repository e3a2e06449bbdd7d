/*
 * Decides whether a player's hit counts against an enemy and how much power it carries. Each Rules
 * asset is initialised with Init and then asked through CheckRules on each hit. The custom
 * variants keep hit counters between calls and move from a required phase to a final phase once
 * enough qualifying hits land; at that point they may hand a triggered AI logic to the enemy's
 * battle AI. Every variant scales tool power through FinalPower using the player's combo
 * multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public abstract class Rules : ScriptableObject
    {
        /// <summary>
        /// True once the required phase is over or was never needed. The custom variants read it to
        /// choose which rule list to check.
        /// </summary>
        protected bool isFinalRules = false;

        public abstract void Init();
        public abstract void CheckRules(PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower);
        /// <summary>
        /// Applies the combo multiplier as a percentage, then truncates. Example: multiplier 150
        /// and power 40 give 60. An empty combo stack passes index -1.
        /// </summary>
        protected int FinalPower(PlayerCharacter player, int power)
        {
            return (int)((player.characterStatus.GetPowerMultiplier(player.characterAnimation.stackingCombo.Count - 1) * (float)power) / 100f);
        }
    }

    //power based, hit count based
    [System.Serializable]
    public class RulesComponents
    {
        /// <summary>
        /// Weapon filter. ALL_TOOLS matches any weapon, ALL_WEAPON matches axe, hammer or sickle,
        /// and any other value needs an exact match.
        /// </summary>
        [SerializeField] private GlobalEnum.WeaponTypeEnum weaponType;
        /// <summary>
        /// Share of tool power dealt by a qualifying hit. For example, 25 with power 80 gives 20
        /// before the combo multiplier.
        /// </summary>
        [Range(0, 100)]
        [SerializeField]
        private int maxPercent;
        /// <summary>
        /// Hits needed when the enemy's level is not above the tool level. lowerHit applies when it
        /// is.
        /// </summary>
        [Range(0, 50)]
        [SerializeField]
        private int normalHit;
        //higher enemy lv than tools lv
        [Range(0, 50)]
        [SerializeField]
        private int lowerHit;
        /// <summary>
        /// Attack-kind filter, tested against whether the player is using a skill.
        /// </summary>
        [SerializeField] private bool isAttackNormal;
        [SerializeField] private bool isAttackSkill;

        /// <summary>
        /// When set, it is cloned, initialised and handed to the enemy's battle AI as a special
        /// logic when the hit count is reached.
        /// </summary>
        [Header("Optional")]
        [SerializeField] private AILogic triggeredAILogic;

        public GlobalEnum.WeaponTypeEnum WeaponType => weaponType;
        public int MaxPercent => maxPercent;
        public bool IsAttackNormal => isAttackNormal;
        public bool IsAttackSkill => isAttackSkill;
        public AILogic TriggeredAILogic => triggeredAILogic;

        /// <summary>
        /// Equal levels use normalHit. Example: enemy level 5 against tool level 3 uses lowerHit.
        /// </summary>
        public int MaxHit(int enemyLevel, int toolsLevel)
        {
            return enemyLevel > toolsLevel ? lowerHit : normalHit;
        }
    }

    /// <summary>
    /// Hit rule that applies only while the enemy runs the given logic. MaxPercent sets the share
    /// of tool power dealt.
    /// </summary>
    [System.Serializable]
    public class RulesComponentsHit
    {
        [Header("Req AI LOGIC")]
        [SerializeField] private AILogic reqAILogic;
        [Range(0, 100)]
        [SerializeField]
        private int maxPercent;

        public int MaxPercent => maxPercent;
        public AILogic ReqAILogic => reqAILogic;
    }

    //e.g aqua king
    [CreateAssetMenu(menuName = "Battle/Rules To Kill/Type = Custom", fileName = "RulesToKill_")]
    public class Rules_Custom : Rules
    {
        /// <summary>
        /// Two-phase rule lists. Hits are counted against requiredRules until one entry reaches its
        /// hit count, and from then on against finalRules.
        /// </summary>
        [SerializeField] protected List<RulesComponents> requiredRules;
        [SerializeField] protected List<RulesComponents> finalRules;

        /// <summary>
        /// Per-rule hit counters, indexed like the lists. They are never reset in this class.
        /// </summary>
        int[] totalHitRequired;
        int[] totalHitFinal;

        /// <summary>
        /// Must run before CheckRules so the counter arrays match the list sizes. With no required
        /// rules, play starts directly in the final phase.
        /// </summary>
        public override void Init()
        {
            isFinalRules = (requiredRules != null && requiredRules.Count > 0) ? false : true;
            totalHitRequired = new int[requiredRules.Count];
            totalHitFinal = new int[finalRules.Count];
        }

        /// <summary>
        /// Resolves the ALL_TOOLS and ALL_WEAPON wildcards. Any other required type needs an exact
        /// match.
        /// </summary>
        private bool CheckWeapon(GlobalEnum.WeaponTypeEnum selectedWeaponType, GlobalEnum.WeaponTypeEnum requiredWeapon)
        {
            bool result = false;
            switch (requiredWeapon)
            {
                case GlobalEnum.WeaponTypeEnum.ALL_TOOLS:
                    result = true;
                    break;

                case GlobalEnum.WeaponTypeEnum.ALL_WEAPON:
                    result = (selectedWeaponType == GlobalEnum.WeaponTypeEnum.AXE ||
                        selectedWeaponType == GlobalEnum.WeaponTypeEnum.HAMMER ||
                        selectedWeaponType == GlobalEnum.WeaponTypeEnum.SICKLE
                        ) ? true : false;
                    break;

                default:
                    result = (selectedWeaponType == requiredWeapon) ? true : false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Only one list is checked per call. If the final list is empty or missing, the hit fails
        /// with zero power.
        /// </summary>
        public override void CheckRules(PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            bool resultBool = false; int resultInt = 0;

            if (requiredRules != null && requiredRules.Count > 0 && !isFinalRules)
            {
                DoCheck(requiredRules, player, level, enemy, true, out resultBool, out resultInt);
            }
            else
            {
                if (finalRules != null && finalRules.Count > 0)
                    DoCheck(finalRules, player, level, enemy, false, out resultBool, out resultInt);
            }

            isCanBeHit = resultBool;
            resultPower = resultInt;
        }

        /// <summary>
        /// The first rule in list order that matches both weapon and attack kind decides the
        /// outcome and stops the loop. If none matches, the result is false with zero power.
        /// </summary>
        void DoCheck(List<RulesComponents> rules, PlayerCharacter player, int level, Enemy enemy, bool isRequiredRules, out bool isCanBeHit, out int resultPower)
        {
            bool result = false;
            int finalResult = 0;
            int hitResult = 0;

            for (int i = 0; i < rules.Count; i++)
            {
                if (CheckWeapon(player.WeaponType, rules[i].WeaponType))
                {
                    // Example: a rule with only IsAttackSkill set accepts skill hits and rejects
                    // normal ones.
                    result = ((player.IsUseSkill == rules[i].IsAttackSkill) || (!player.IsUseSkill == rules[i].IsAttackNormal)) ? true : false;

                    if (result)
                    {
                        if (isRequiredRules)
                        {
                            // The counter belongs to the matched rule index, so each rule counts
                            // its own hits.
                            totalHitRequired[i]++;
                            hitResult = totalHitRequired[i];
                        }
                        else
                        {
                            totalHitFinal[i]++;
                            hitResult = totalHitFinal[i];
                        }

                        // Compares with >=, so the check passes on the hit that reaches the count
                        // and on each later hit for that rule.
                        if (hitResult >= rules[i].MaxHit(level, player.SelectedTools.ToolsLevel))
                        {
                            // Moves to the final list from the next call onward. The current hit
                            // still deals power.
                            if (isRequiredRules) isFinalRules = true;

                            if (enemy != null)
                                if (rules[i].TriggeredAILogic != null)
                                {
                                    // Clones the asset so the enemy gets its own runtime copy
                                    // before Init builds its parts.
                                    AILogic newSpecialLogic = GameObject.Instantiate(rules[i].TriggeredAILogic);
                                    newSpecialLogic.Init(enemy, enemy.battleAI);
                                    enemy.battleAI.SetSpecialLogic(newSpecialLogic);
                                }
                        }

                        // Tool power times the rule's percentage, truncated, then passed through
                        // FinalPower. Example: power 80, 25 % and a multiplier of 150 give 20,
                        // then 30.
                        int power = player.characterStatus.GetStatusTools().Power;
                        float percentage = ((float)rules[i].MaxPercent / 100f);
                        finalResult = (int)((float)power * percentage);
                        finalResult = FinalPower(player, finalResult);
                        break;
                    }
                }
            }

            isCanBeHit = result;
            resultPower = finalResult;

            return;
        }
    }

    //e.g bee
    [CreateAssetMenuAttribute(menuName = "Battle/Rules To Kill/Type = Custom2", fileName = "RulesToKill2_")]
    public class Rules_Custom2 : Rules
    {
        /// <summary>
        /// requiredRules builds the shield. Once it breaks, hitRules decide which enemy logics
        /// leave the enemy open to hits.
        /// </summary>
        [SerializeField] protected List<RulesComponents> requiredRules;
        [SerializeField] protected List<RulesComponentsHit> hitRules;
        /// <summary>
        /// One counter shared by all required rules, unlike the per-rule arrays in Rules_Custom.
        /// </summary>
        int tempTotalHit;

        /// <summary>
        /// With no required rules, play starts in the hit-rules phase.
        /// </summary>
        public override void Init()
        {
            isFinalRules = (requiredRules != null && requiredRules.Count > 0) ? false : true;
            tempTotalHit = 0;
        }

        private bool CheckWeapon(GlobalEnum.WeaponTypeEnum selectedWeaponType, GlobalEnum.WeaponTypeEnum requiredWeapon)
        {
            bool result = false;
            switch (requiredWeapon)
            {
                case GlobalEnum.WeaponTypeEnum.ALL_TOOLS:
                    result = true;
                    break;

                case GlobalEnum.WeaponTypeEnum.ALL_WEAPON:
                    result = (selectedWeaponType == GlobalEnum.WeaponTypeEnum.AXE ||
                        selectedWeaponType == GlobalEnum.WeaponTypeEnum.HAMMER ||
                        selectedWeaponType == GlobalEnum.WeaponTypeEnum.SICKLE
                        ) ? true : false;
                    break;

                default:
                    result = (selectedWeaponType == requiredWeapon) ? true : false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Chooses the shield-building list until the shield breaks, then the logic-gated hit
        /// rules.
        /// </summary>
        public override void CheckRules(PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            bool resultBool = false; int resultInt = 0;

            if (requiredRules != null && requiredRules.Count > 0 && !isFinalRules)
            {
                DoCheck(requiredRules, player, level, enemy, out resultBool, out resultInt);
            }
            else
            {
                if (hitRules != null && hitRules.Count > 0)
                    DoCheckHit(hitRules, player, enemy, out resultBool, out resultInt);
            }

            isCanBeHit = resultBool;
            resultPower = resultInt;
        }

        /// <summary>
        /// The first rule in list order that matches both weapon and attack kind adds one to the
        /// shared counter and decides the power.
        /// </summary>
        void DoCheck(List<RulesComponents> rules, PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            bool result = false;
            int finalResult = 0;

            for (int i = 0; i < rules.Count; i++)
            {
                if (CheckWeapon(player.WeaponType, rules[i].WeaponType))
                {
                    result = ((player.IsUseSkill == rules[i].IsAttackSkill) || (!player.IsUseSkill == rules[i].IsAttackNormal)) ? true : false;

                    if (result)
                    {
                        tempTotalHit++;

                        // The target count is taken from the matching rule on each hit, so it can
                        // change with the tool or the rule that matched.
                        int maxHitting = rules[i].MaxHit(level, player.SelectedTools.ToolsLevel);
                        if (enemy != null && enemy.SHIELD != null)
                        {
                            // Shield progress as a fraction. Example: 2 of 4 hits gives 0.5.
                            enemy.SHIELD.ChangeState((float)tempTotalHit / (float)maxHitting);
                        }

                        // Breaking the shield zeroes the counter, so if the shield is restored
                        // later it starts again from zero.
                        if (tempTotalHit >= maxHitting)
                        {
                            isFinalRules = true;
                            tempTotalHit = 0;

                            if (enemy != null)
                                if (rules[i].TriggeredAILogic != null)
                                {
                                    AILogic newSpecialLogic = GameObject.Instantiate(rules[i].TriggeredAILogic);
                                    newSpecialLogic.Init(enemy, enemy.battleAI);
                                    enemy.battleAI.SetSpecialLogic(newSpecialLogic);
                                }
                        }

                        int power = player.characterStatus.GetStatusTools().Power;
                        float percentage = ((float)rules[i].MaxPercent / 100f);
                        finalResult = (int)((float)power * percentage);
                        finalResult = FinalPower(player, finalResult);
                        break;
                    }
                }
            }

            isCanBeHit = result;
            resultPower = finalResult;

            return;
        }

        /// <summary>
        /// The first hit rule whose required logic matches the enemy's current logic decides the
        /// power. If none matches, the hit fails with zero power.
        /// </summary>
        void DoCheckHit(List<RulesComponentsHit> rules, PlayerCharacter player, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            bool result = false;
            int finalResult = 0;

            for (int i = 0; i < rules.Count; i++)
            {
                if (CheckHitRules(rules[i], enemy))
                {
                    result = true;

                    int power = player.characterStatus.GetStatusTools().Power;
                    float percentage = ((float)rules[i].MaxPercent / 100f);
                    finalResult = (int)((float)power * percentage);
                    finalResult = FinalPower(player, finalResult);

                    break;
                }
            }

            isCanBeHit = result;
            resultPower = finalResult;

            // A failed hit sends the next call back to the required rules, so the shield has to be
            // rebuilt before hits count again.
            if (!result)
            {
                isFinalRules = false;
            }
        }

        /// <summary>
        /// Compares logics by name rather than by reference, because the enemy may be running a
        /// clone.
        /// </summary>
        bool CheckHitRules(RulesComponentsHit rule, Enemy enemy)
        {
            // Unity's ToString gives the name followed by the type in parentheses, and Instantiate
            // appends "(Clone)" to a clone's name. A clone therefore compares as the asset's name
            // plus that suffix.
            string curLogic = enemy.battleAI.CurrentAILogic.ToString().Replace(" (ChemistBattleAI.AILogic)", "");
            string reqLogic = rule.ReqAILogic.ToString().Replace(" (ChemistBattleAI.AILogic)", "");

            if (curLogic == reqLogic || curLogic == reqLogic + "(Clone)")
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }

    /// <summary>
    /// Every hit counts, with full tool power scaled by the combo multiplier.
    /// </summary>
    [CreateAssetMenuAttribute(menuName = "Battle/Rules To Kill/Type = Normal", fileName = "RulesToKill_NORMAL")]
    public class Rules_Normal : Rules
    {
        public override void Init()
        {
            isFinalRules = true;
        }

        /// <summary>
        /// Ignores the level and the enemy and keeps no state between calls.
        /// </summary>
        public override void CheckRules(PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            isCanBeHit = true;
            resultPower = FinalPower(player, player.characterStatus.GetStatusTools().Power);
        }
    }

    /// <summary>
    /// Reports every hit as able to land, with the same power as Rules_Normal. In this class it
    /// differs from Rules_Normal only in the flag Init sets.
    /// </summary>
    [CreateAssetMenuAttribute(menuName = "Battle/Rules To Kill/Type = Shielded", fileName = "RulesToKill_SHIELDED")]
    public class Rules_Shielded : Rules
    {
        public override void Init()
        {
            isFinalRules = false;
        }

        /// <summary>
        /// Ignores the level and the enemy, and does not read the flag that Init sets.
        /// </summary>
        public override void CheckRules(PlayerCharacter player, int level, Enemy enemy, out bool isCanBeHit, out int resultPower)
        {
            isCanBeHit = true;
            resultPower = FinalPower(player, player.characterStatus.GetStatusTools().Power);
        }
    }
}
