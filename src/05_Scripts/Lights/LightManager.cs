/*
 * Holds static state for a list of custom lights and a light count. INIT hooks REFRESH to
 * TimeManager's day-start event, and RESET empties the light list. REGISTER, UPDATE and the switch
 * methods are entry points whose shown bodies do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

using MiniGameEnum;
using GlobalEnum;
public class LightManager
{
    static List<ChemistCustomLight> chemistCustomLightList;
    static int lightCnt;
    public static void INIT()
    {
        // INIT should run only once. Each call adds another subscription, so REFRESH would then
        // run once per subscription at every day start.
        TimeManager.OnDayStart += REFRESH;
    }

    public static void REGISTER(ChemistCustomLight _chemistCustomLight)
    {
    }

    public static void RESET()
    {
        chemistCustomLightList.Clear();
    }

    /// <summary>
    /// Takes the EventHandler signature (sender, EventArgs) so that INIT can subscribe it directly
    /// to OnDayStart.
    /// </summary>
    public static void REFRESH(object sender, EventArgs e)
    {

    }

    public static void UPDATE()
    {

    }

    public static void SWITCH_ON(bool _force = false)
    {

    }

    //MainLight_0
    public static void SWITCH_AMBIENCE_ON(int _level, bool _force = false)
    {

    }

    public static void SWITCH_OFF()
    {

    }
}
