/*
 * NPC tuning values: ID pools for male and female bath picks, FP thresholds and gains for talking
 * and gifts, gold rewards, greeting charges and cooldown, movement and typing speeds, and the
 * upset delay.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Manager Setting", menuName = "Chemist/Settings/NPC Manager Setting")]
public class NPCManagerSetting : ScriptableObject
{
    public List <NPCEnum.NpcID> RANDOM_BATH_M_ID;
    public List <NPCEnum.NpcID> RANDOM_BATH_F_ID;

    public int FP1_THRESHOLD = 10;
    public int FP2_THRESHOLD = 15;
    public int FP3_THRESHOLD = 20;

    public int TALK_FP_VALUE = 1;
    public int GIFT_FP_VALUE = 4;

    public int FP1_GOLD_REWARD =1500;
    public int FP2_GOLD_REWARD =4000;



    public int NPC_GREETING_MAX_CHARGES  = 3;
    public float NPC_GREETING_CD = 30;

    public float NPC_MOVEMENT_SPEED_SLOW = 70;
    public float NPC_MOVEMENT_SPEED_NORMAL = 75;
    public float NPC_MOVEMENT_SPEED_FAST = 85;

    /// <summary>
    /// Typing values decrease from slow to fast, unlike the movement speeds above, which increase.
    /// </summary>
    public float NPC_TYPING_SPEED_SLOW = 0.1f;
    public float NPC_TYPING_SPEED_NORMAL = 0.05f;
    public float NPC_TYPING_SPEED_FAST = 0.01f;

    public float NPC_UPSET_DELAY = 10f;

}
