/*
 * Keeps a fixed pool of FX instances. INIT builds the pool up front, and GET_FX hands out the
 * first instance that is not active, so callers reuse objects instead of instantiating them during
 * play.
 */
using System.Collections.Generic;
using UnityEngine;

using GlobalEnum;
public static class FXManager
{
    static List<ChemistFX> FX_LIST = new List<ChemistFX>();
    public static void INIT(FXPrefabPool _fxPrefabPool)
    {
        List<ChemistFX> fxPool = _fxPrefabPool.fxPrefabs;
        for (int i = 0; i < fxPool.Count; i++)
        {
            // Makes five copies of every prefab. For example, a pool asset with 3 prefabs yields
            // 15 instances. FX_LIST is never cleared, so a second INIT call appends another full
            // set.
            for (int j = 0; j < 5; j++)
            {
                ChemistFX tmp = Object.Instantiate(fxPool[i]);
                FX_LIST.Add(tmp);
            }
        }
    }
    /// <summary>
    /// Returns null when every pooled instance is active. GET_FX does not change isActive, so the
    /// caller must activate the returned FX, or the next call returns the same one.
    /// </summary>
    public static ChemistFX GET_FX()
    {
        ChemistFX tmp = null;

        for (int i = 0; i < FX_LIST.Count; i++)
        {
            if (!FX_LIST[i].isActive)
            {
                tmp = FX_LIST[i];
                break;
            }
        }
        return tmp;
    }
}
