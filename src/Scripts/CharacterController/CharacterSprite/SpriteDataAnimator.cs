/*
 * ScriptableObject asset holding three lists of animation strings: one for down, one shared by
 * right and left, and one for up. Each property lazily creates an empty list when its serialized
 * field is null. Callers therefore never receive null. The same list instance is returned on every
 * call, so items added through a property stay on the asset object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CharacterChemist
{
   [CreateAssetMenu(fileName = "SpriteData -", menuName = "Character Creator/Sprite Data")]
   public class SpriteDataAnimator : ScriptableObject
   {
      [Header("Animation List")]
      [SerializeField] private List<string> animationDown;
      [SerializeField] private List<string> animationRightLeft;
      [SerializeField] private List<string> animationTop;

      public List<string> AnimationTop
      {
         get
         {
            if (animationTop == null)
            {
               animationTop = new List<string>();
            }

            return this.animationTop;
         }
      }

      public List<string> AnimationRightLeft
      {
         get
         {
            if (animationRightLeft == null)
            {
               animationRightLeft = new List<string>();
            }

            return animationRightLeft;
         }
      }

      public List<string> AnimationDown
      {
         get
         {
            if (animationDown == null)
            {
               animationDown = new List<string>();
            }

            return this.animationDown;
         }
      }
   }
}
