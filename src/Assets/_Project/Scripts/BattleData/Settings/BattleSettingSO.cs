/*
 * ScriptableObject asset, created from the Battle/Battle Setting menu, that holds two integer
 * percent values for resource and monster damage.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/Battle Setting", fileName = "BATTLE SETTINGS")]
    public class BattleSettingSO : ScriptableObject
    {
        public int penaltyResourcesDmgPercent;
        public int penaltyMonsterDmgPercent;
    }
}
