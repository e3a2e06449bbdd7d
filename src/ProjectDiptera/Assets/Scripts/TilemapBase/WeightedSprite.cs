using System;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// A sprite weighted randomly
    /// </summary>
    [Serializable]
    public struct WeightedSprite
    {
        /// <summary>
        /// Sprite for tile
        /// </summary>
        public Sprite Sprite;

        /// <summary>
        /// Weight of Sprite
        /// </summary>
        public int Weight;
    }
}
