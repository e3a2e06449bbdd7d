/*
 * Ties one animation value to a list of per-direction layer entries set in the inspector, and
 * filters that list by direction on request.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;

namespace CharacterChemist
{
    [CreateAssetMenu(fileName = "SLC- ", menuName = "Character Creator/Sprite Layering Custom (SLC)")]
    public class SpriteLayeringCustom : ScriptableObject
    {
        [SerializeField] private TypeAnimation _animation;
        public TypeAnimation animation { get { return _animation; } }

        [SerializeField] List<SpriteLayeringCustomDetails> listCustomLayers;
        public List<SpriteLayeringCustomDetails> ListCustomLayers { get { return listCustomLayers; } }

        /// <summary>
        /// Scans the whole list in order and copies each entry whose direction equals dir, keeping
        /// their order; entries A (X), B (Y), C (X) filtered by X give A then C.
        /// </summary>
        public List<SpriteLayeringCustomDetails> GetLayerCustomByDirection(Direction dir)
        {
            List<SpriteLayeringCustomDetails> storeList = new List<SpriteLayeringCustomDetails>();

            for (int i = 0; i < listCustomLayers.Count; i++)
            {
                if(listCustomLayers[i].direction == dir)
                {
                    storeList.Add(listCustomLayers[i]);
                }
            }

            // No match gives null rather than an empty list, so callers must check for null before
            // iterating.
            if(storeList.Count <= 0)
            {
                return null;
            }
            else
            {
                return storeList;
            }
        }
    }
}
