/*
 * On Start, builds a two-level lookup from the listed sprite atlases: atlas name maps to a
 * dictionary of sprite name to sprite, stored in testDict. Two context-menu entries unload unused
 * resources and force a garbage collection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine.Profiling;

public class DummyGetFromSpriteAtlas : MonoBehaviour
{
    public List<SpriteAtlas> spriteAtlassssssss;
    public TestDict testDict;

    void Start()
    {
        testDict = new TestDict();

        foreach (var item in spriteAtlassssssss)
        {
            Sprite[] buat = new Sprite[item.spriteCount];
            for (int i = 0; i < item.spriteCount; i++)
            {
                buat[i] = null;
            }
            // GetSprites fills the array, sized to spriteCount, with the atlas's sprites.
            item.GetSprites(buat);
            
            TestDetailDict dict = new TestDetailDict();

            for (int i = 0; i < buat.Length; i++)
            {
                // Each sprite is keyed by its own name inside its atlas's dictionary.
                dict.Add(buat[i].name, buat[i]);
            }

            testDict.Add(item.name, dict);
        }
    }

    [ContextMenu("Clear resources")]
    void clear()
    {
        Resources.UnloadUnusedAssets();
    }

    [ContextMenu("Clear GC")]
    void clearGC()
    {
        System.GC.Collect();
    }
}

[System.Serializable]
public class TestDict : SerializableDictionaryBase<string, TestDetailDict>
{
    
}

[System.Serializable]
public class TestDetailDict : SerializableDictionaryBase<string, Sprite>
{
    
}
