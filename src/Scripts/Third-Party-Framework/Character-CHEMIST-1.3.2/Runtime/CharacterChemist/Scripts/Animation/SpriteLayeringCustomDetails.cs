using UnityEngine;

namespace CharacterChemist
{
    /// <summary>
    /// This class is only used when you want selected sprite frame and custom its layer for certain direction.
    /// </summary>
    [System.Serializable]
    public class SpriteLayeringCustomDetails
    {
        //add direction
        [SerializeField] private GlobalEnum.Direction _direction;
        //choose selected frame
        [SerializeField] private int _selectedFrame;
        //use this to customize Sprite Renderer Layer index.
        [SerializeField] private float _orderLayer;

        /// <summary>
        /// Read-only accessors. The private fields have no setters, so values come only from
        /// serialization, such as the Unity Inspector.
        /// </summary>
        public GlobalEnum.Direction direction { get { return _direction; } }
        public int selectedFrame { get { return _selectedFrame; } }
        public float orderLayer { get { return _orderLayer; } }
    }
}
