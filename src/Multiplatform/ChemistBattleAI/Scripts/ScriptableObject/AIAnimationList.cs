/*
 * Asset created from the Battle/AI Animation List menu that holds a list of AI animations.
 */
using System.Collections.Generic;
using UnityEngine;
using ChemistBattleAI;

[CreateAssetMenu(menuName = "Battle/AI Animation List", fileName = "AI_Animation_List_")]
public class AIAnimationList : ScriptableObject
{
    public List<AIAnimation> aiAnimationList;
}
