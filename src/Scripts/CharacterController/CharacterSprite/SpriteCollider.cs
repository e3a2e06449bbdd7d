/*
 * ScriptableObject asset holding the per-frame hit box entries that CharacterCollider matches by
 * frame index and direction.
 */
using ChemistBattleAI;
using UnityEngine;

namespace CharacterChemist
{
   [CreateAssetMenu(fileName = "SC -", menuName = "Character Creator/Sprite Collider")]
   public class SpriteCollider: ScriptableObject
   {
      [HideInInspector] public System.Collections.Generic.List<ColliderSettings> listColliderSetting;
   }
}
