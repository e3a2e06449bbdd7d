/*
 * Defines a Character Creator asset holding one direction and one float per part (torso, hair,
 * hat, tools, horse, particle), set in the inspector and exposed read-only.
 */
using UnityEngine;
using GlobalEnum;

namespace CharacterChemist
{
    [CreateAssetMenu(fileName = "Sprite Layering -", menuName = "Character Creator/Sprite Layering")]
    public class SpriteLayering : ScriptableObject
    {
        /// <summary>
        /// These fields are private with SerializeField, so the inspector can edit them while other
        /// code reads them only through the getters below.
        /// </summary>
        [SerializeField] Direction dir;
        [SerializeField] float partSpriteLayer_Torso;
        [SerializeField] float partSpriteLayer_Hair;
        [SerializeField] float partSpriteLayer_Hat;
        [SerializeField] float partSpriteLayer_Tools;
        [SerializeField] float partSpriteLayer_Horse;
        [SerializeField] float partSpriteLayer_Particle;

        public Direction Dir { get { return dir; } }
        public float PartLayer_Torso { get { return partSpriteLayer_Torso; } }
        public float PartLayer_Hair { get { return partSpriteLayer_Hair; } }
        public float PartLayer_Hat { get { return partSpriteLayer_Hat; } }
        public float PartLayer_Tools { get { return partSpriteLayer_Tools; } }
        public float PartLayer_Horse { get { return partSpriteLayer_Horse; } }
        public float PartLayer_Particle { get { return partSpriteLayer_Particle; } }
    }
}
