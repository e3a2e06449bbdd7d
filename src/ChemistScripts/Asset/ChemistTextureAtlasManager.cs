/*
 * Serves sprites from a static name-to-sprite table that INIT fills once from an atlas pool.
 * GET_SPRITE returns null until INIT has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class ChemistTextureAtlasManager
{
    public static SpriteDict spriteDict;
    private static Dictionary<string, SpriteAtlas> ATLAS_LIST = new Dictionary<string, SpriteAtlas>();

    public static void INIT(ChemistTextureAtlasPool _atlasPool)
    {
        spriteDict = _atlasPool.GetCollectAllSprites();
    }

    public static Sprite GET_SPRITE(string _spriteName)
    {
        Sprite _sprite = null;
        try
        {
            // The key has "(Clone)" appended. A missing name, or a table that is still unset,
            // gives null rather than throwing.
            spriteDict.TryGetValue(_spriteName + "(Clone)", out _sprite);
        }
        catch (Exception)
        {
            
        }

        return _sprite;
    }
}
