/*
 * Holds one SpriteDataAnimator per dog animation, filled in the inspector, and GetData maps a
 * TypeAnimation value to the matching field. It takes the same enum as SpriteDataAnimatorList, so
 * each list answers only its own slice of that enum and returns null for the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

namespace CharacterChemist
{
    /// <summary>
    /// Creates a separate asset type, so dog part data is kept in its own list asset with its own
    /// Create menu entry.
    /// </summary>
    [CreateAssetMenu(fileName = "SpriteDataListDoggy -", menuName = "Character Creator/Sprite Data List Doggy")]
    public class SpriteDataAnimatorListDoggy : ScriptableObject
    {
        [Header("Sprites Data Animation")]
        public SpriteDataAnimator partData_Dogie_Bark;
        public SpriteDataAnimator partData_Dogie_CryEnd;
        public SpriteDataAnimator partData_Dogie_CryIdle;
        public SpriteDataAnimator partData_Dogie_CryStart;
        public SpriteDataAnimator partData_Dogie_Digging;
        public SpriteDataAnimator partData_Dogie_Eat;
        public SpriteDataAnimator partData_Dogie_Grooming;
        public SpriteDataAnimator partData_Dogie_GrowlEnd;
        public SpriteDataAnimator partData_Dogie_GrowlIdle;
        public SpriteDataAnimator partData_Dogie_GrowlStart;
        public SpriteDataAnimator partData_Dogie_Idle;
        public SpriteDataAnimator partData_Dogie_Happy1;
        public SpriteDataAnimator partData_Dogie_Happy2;
        public SpriteDataAnimator partData_Dogie_Run;
        public SpriteDataAnimator partData_Dogie_SitEnd;
        public SpriteDataAnimator partData_Dogie_SitIdle;
        public SpriteDataAnimator partData_Dogie_SitStart;
        public SpriteDataAnimator partData_Dogie_Walk;
        public SpriteDataAnimator partData_Dogie_WalkFast;
        public SpriteDataAnimator partData_Dogie_Tired;
        public SpriteDataAnimator partData_Dogie_RunHungry;
        public SpriteDataAnimator partData_Dogie_WalkHungry;

        /// <summary>
        /// Unity does not serialize Dictionary fields, so this map is not saved with the asset and
        /// is null after loading unless runtime code assigns it; GetData does not use it.
        /// </summary>
        public Dictionary<TypeAnimation, SpriteDataAnimator> characterDataAnimator;
        
        /// <summary>
        /// Returns the field that matches a Dogie_ value; for example, Dogie_SitIdle gives
        /// partData_Dogie_SitIdle. Human values such as Walk or Idle fall to the default and give
        /// null, and so does any field left unassigned in the inspector.
        /// </summary>
        public SpriteDataAnimator GetData(TypeAnimation selectedAnimation)
        {
            switch (selectedAnimation)
            {
                case TypeAnimation.Dogie_Bark:
                    return partData_Dogie_Bark;
                case TypeAnimation.Dogie_CryEnd:
                    return partData_Dogie_CryEnd;
                case TypeAnimation.Dogie_CryIdle:
                    return partData_Dogie_CryIdle;
                case TypeAnimation.Dogie_CryStart:
                    return partData_Dogie_CryStart;
                case TypeAnimation.Dogie_Digging:
                    return partData_Dogie_Digging;
                case TypeAnimation.Dogie_Eat:
                    return partData_Dogie_Eat;
                case TypeAnimation.Dogie_Grooming:
                    return partData_Dogie_Grooming;
                case TypeAnimation.Dogie_GrowlEnd:
                    return partData_Dogie_GrowlEnd;
                case TypeAnimation.Dogie_GrowlIdle:
                    return partData_Dogie_GrowlIdle;
                case TypeAnimation.Dogie_GrowlStart:
                    return partData_Dogie_GrowlStart;
                case TypeAnimation.Dogie_Idle:
                    return partData_Dogie_Idle;
                case TypeAnimation.Dogie_Happy1:
                    return partData_Dogie_Happy1;
                case TypeAnimation.Dogie_Happy2:
                    return partData_Dogie_Happy2;
                case TypeAnimation.Dogie_Run:
                    return partData_Dogie_Run;
                case TypeAnimation.Dogie_SitEnd:
                    return partData_Dogie_SitEnd;
                case TypeAnimation.Dogie_SitIdle:
                    return partData_Dogie_SitIdle;
                case TypeAnimation.Dogie_SitStart:
                    return partData_Dogie_SitStart;
                case TypeAnimation.Dogie_Walk:
                    return partData_Dogie_Walk;
                case TypeAnimation.Dogie_WalkFast:
                    return partData_Dogie_WalkFast;
                case TypeAnimation.Dogie_Tired:
                    return partData_Dogie_Tired;
                case TypeAnimation.Dogie_RunHungry:
                    return partData_Dogie_RunHungry;
                case TypeAnimation.Dogie_WalkHungry:
                    return partData_Dogie_WalkHungry;
                // A new Dogie_ enum member needs both a field and a case here; otherwise it
                // returns null.
                default:
                    return null;
            }
        }
    }
}
