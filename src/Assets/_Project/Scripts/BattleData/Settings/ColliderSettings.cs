/*
 * Serializable record that pairs an index and direction with a 2D offset, a size and a Z rotation.
 * The direction defaults to None.
 */
using ChemistBattleAI;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [System.Serializable]
    public class ColliderSettings
    {
        public int index = 0;
        public GlobalEnum.Direction direction = GlobalEnum.Direction.None;
        public Vector2 offset = new Vector2();
        public Vector2 size = new Vector2();
        public float rotateZ = 0;
    }
}
