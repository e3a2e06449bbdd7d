/*
 * Defines a Character Creator asset that bundles one NPC id with a SpriteDataSettings asset and
 * six SpriteDataAnimatorList assets, one each for hair, hat, tools, torso, horse and particle
 * data, all assigned in the inspector.
 */
using UnityEngine;
using NPCEnum;

namespace CharacterChemist
{
    [CreateAssetMenu(fileName = "Sprite Data Collections", menuName = "Character Creator/Sprite Data Collections")]
    public class SpriteDataCollections : ScriptableObject
    {
        public NpcID        id;
        public SpriteDataSettings dataSetting;
        public SpriteDataAnimatorList   Data_HairList;
        public SpriteDataAnimatorList   Data_HatList;
        public SpriteDataAnimatorList   Data_ToolsList;
        public SpriteDataAnimatorList   Data_TorsoList;
        public SpriteDataAnimatorList Data_HorseList;
        public SpriteDataAnimatorList Data_ParticleList;
    }
}
