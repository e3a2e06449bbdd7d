/*
 * Serializable record that pairs an index with a particle ID and a 2D offset. The ID defaults to
 * particle_dust_run_1.
 */
using ChemistBattleAI;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [System.Serializable]
    public class EnemyDustSettings
    {
        public int index = 0;
        public GlobalEnum.ParticleID particleID = GlobalEnum.ParticleID.particle_dust_run_1;
        public Vector2 particleOffset = new Vector2();
    }
}
