/*
 * A ScriptableObject asset of feature toggles, plus a static facade that loads it from Resources
 * and exposes each toggle read-only. OptimizationManager.INIT must run before any property is
 * read. If the asset at "Settings/OPTIMIZATION_HELPER" isn't found, Resources.Load returns null
 * and every getter throws a NullReferenceException.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OPTIMIZATION_HELPER", menuName = "Chemist/OptimizationHelper")]
public class OptimizationHelper : ScriptableObject
{
    public bool GAME_FIXED_UPDATE = true;

    public bool CIRCLE_CAST_MC = true;
    public bool CIRCLE_CAST_NPC = true;
    public bool CIRCLE_CAST_ENEMY = true;
    public bool CIRCLE_CAST_DOGIE = true;

    public bool USE_LIGHT = true;
}

public static class OptimizationManager
{
    private static OptimizationHelper optimizationHelper;

    public static void INIT()
    {
        // Calling again replaces the cached reference. The getters read the asset's fields on
        // every access, so changes made to it at runtime show through.
        OptimizationManager.optimizationHelper = Resources.Load<OptimizationHelper>("Settings/OPTIMIZATION_HELPER");
    }

    public static bool GAME_FIXED_UPDATE
    {
        get
        {
            return OptimizationManager.optimizationHelper.GAME_FIXED_UPDATE;
        }
    }

    public static bool CIRCLE_CAST_MC
    {
        get
        {
            return OptimizationManager.optimizationHelper.CIRCLE_CAST_MC;
        }
    }

    public static bool CIRCLE_CAST_NPC
    {
        get
        {
            return OptimizationManager.optimizationHelper.CIRCLE_CAST_NPC;
        }
    }

    public static bool CIRCLE_CAST_ENEMY
    {
        get
        {
            return OptimizationManager.optimizationHelper.CIRCLE_CAST_ENEMY;
        }
    }

    public static bool CIRCLE_CAST_DOGIE
    {
        get
        {
            return OptimizationManager.optimizationHelper.CIRCLE_CAST_DOGIE;
        }
    }

    public static bool USE_LIGHT
    {
        get
        {
            return OptimizationManager.optimizationHelper.USE_LIGHT;
        }
    }

}
