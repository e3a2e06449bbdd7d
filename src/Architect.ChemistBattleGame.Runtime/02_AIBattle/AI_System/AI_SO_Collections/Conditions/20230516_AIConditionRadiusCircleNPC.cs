/*
 * Proximity condition: after rejecting a dead or collider-disabled player and a player outside the
 * enemy's field, it is true when the player is within distance of an unhit enemy, or else when any
 * NPC in NPCManager.NPC_LIST that is not in a skipped animation state is within distance, measured
 * on x and y only.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Circle NPC", fileName = "AI_Condition_RadiusCircleNPC")]

    // AI Condition untuk mengecek apakah player atau NPC berada di sekitar area enemy atau NPC (karena adanya perubahan flow battle, maka NPC_List dipindahkan ke sini )
    public class AIConditionRadiusCircle_NPC : AICondition
    {
        [SerializeField] private float distance;

        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (_player.IS_DIED || _player.IsColliderEnable == false)
            {
                return false;
            }
            
            if (IsPlayerOutsideArea(_enemy, _player))
            {
                return false;
            }
            
            // The player test runs first, and the NPC list is scanned only when it fails.
            if (CollideWithMC(_enemy, _player)) return true;
            
            return CollideWithNPCs(_enemy);
        }

        private bool CollideWithMC(Enemy _enemy, PlayerCharacter _player)
        {
            // Both points drop to Vector2 and widen back to Vector3 with z = 0, so depth is
            // ignored; e.g. enemy (0,0) and player (2,2) are about 2.83 apart, inside a distance
            // of 3.
            var mEnemy = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var mPlayer = new Vector2(_player.POSITION.x, _player.POSITION.y);

            // Jarak MC dengan posisi player.
            return Vector3.Distance(mEnemy, mPlayer) <= distance && _enemy.IsHitted == false;
        }

        private bool CollideWithNPCs(Enemy _enemy)
        {
            var enemy                   = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var isCollideWithNPCs       = false;

            // Unlike the player test, this loop ignores the enemy's IsHitted flag, and it stops at
            // the first NPC in range.
            for (int i = 0; i < NPCManager.NPC_LIST.Count; i++)
            {
                if (SkipNPCFeeding(NPCManager.NPC_LIST[i]))
                {
                    continue;
                }
                
                var NPCPosition         = new Vector2(NPCManager.NPC_LIST[i].POSITION.x, NPCManager.NPC_LIST[i].POSITION.y);

                if (Vector3.Distance(enemy, NPCPosition) <= distance)
                {
                    isCollideWithNPCs   = true;
                    break;
                }
            }

            return isCollideWithNPCs;
        }

        /// <summary>
        /// True when the NPC's id and current animation match one of four pairs: MYER or DAN in
        /// ACTION1, RUSSO or SOCELLIA in ACTION6; such NPCs never count as in range.
        /// </summary>
        private bool SkipNPCFeeding(NPC npc)
        {
            var result = false;
            
            if (npc.GetNpcID == NPCEnum.NpcID.MYER && npc.GetCharacterAnimation.CurrentAnimation ==
                GlobalEnum.TypeAnimation.ACTION1)
            {
                result = true;
            }
            
            if (npc.GetNpcID == NPCEnum.NpcID.DAN && npc.GetCharacterAnimation.CurrentAnimation ==
                GlobalEnum.TypeAnimation.ACTION1)
            {
                result = true;
            }
            
            if (npc.GetNpcID == NPCEnum.NpcID.RUSSO && npc.GetCharacterAnimation.CurrentAnimation ==
                GlobalEnum.TypeAnimation.ACTION6)
            {
                result = true;
            }
            
            if (npc.GetNpcID == NPCEnum.NpcID.SOCELLIA && npc.GetCharacterAnimation.CurrentAnimation ==
                GlobalEnum.TypeAnimation.ACTION6)
            {
                result = true;
            }

            return result;
        }

        public override void Reset()
        {
            
        }
    }
}
