/*
 * Empty MonoBehaviour component; it holds no state and defines no behaviour.
 */
using UnityEngine;

namespace CharacterChemist
{
   public class CharacterCreatorEditor : MonoBehaviour
   {
      
   }
}
