/*
 * Reputation tuning values: the trust cap, the trust gained for a cure, the trust penalties, quest
 * reputation rewards per level with an on/off switch, and the reputation progress entries for
 * badge levels.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="Reputation Setting", menuName = "Chemist/Settings/Reputation Setting")]
public class ReputationSetting : ScriptableObject
{
    [Header("Trust")]
    public int MAX_TRUST_LEVEL = 10;

    public int NPC_CURE_TRUST_REWARD = 2;
    public int NPC_SICK_TRUST_PENALTY = 5;
    public int TRUST_PENALTY_IN_DAY = 2;

    [Header("Reputation")]
    public List<int> NPC_QUEST_REWARD_LEVEL = new List<int>();
    public bool REPUTATION_FROM_QUEST = true;

    [Header("Badge Level Up")]
    public List<ReputationProgressData> REPUTATION_PROGRESS_LIST = new List<ReputationProgressData>();
}
