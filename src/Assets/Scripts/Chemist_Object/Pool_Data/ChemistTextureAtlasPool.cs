/*
 * Gathers every sprite from its atlases into one SpriteDict keyed by sprite name. AtlasAddressable
 * appends further atlases to the same list so they are included in later collections.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class ChemistTextureAtlasPool : MonoBehaviour
{
    public List<SpriteAtlas> spriteAtlasList;

    public SpriteDict GetCollectAllSprites()
    {
        SpriteDict _spriteDict = new SpriteDict();

        foreach (SpriteAtlas _atlas in spriteAtlasList)
        {
            Sprite[] _pArray = new Sprite[_atlas.spriteCount];

            for (int i = 0; i < _pArray.Length; i++)
            {
                _pArray[i] = null;
            }

            // The array is sized to the atlas's sprite count before being filled, so it holds
            // exactly one slot per sprite.
            _atlas.GetSprites(_pArray);


            for (int i = 0; i < _pArray.Length; i++)
            {
                // The first sprite with a given name wins, and later duplicates from any atlas are
                // skipped, so atlas order in the list decides which sprite a name maps to.
                if (!_spriteDict.ContainsKey(_pArray[i].name))
                {
                    _spriteDict.Add(_pArray[i].name, _pArray[i]);
                }
            }
        }

        return _spriteDict;
    }

    public void AtlasAddressable(List<SpriteAtlas> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            spriteAtlasList.Add(list[i]);
        }
    }
}
