/*
 * Holds the mask, icon, glow and padlock references of a level bar, plus a four-entry list of
 * level icon sprite names filled in Awake. Call has an empty body, so nothing here changes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FPUpInfo : MonoBehaviour
{
    const float BAR_WIDTH = 50;

    List<string> FP_ICON_LIST;

    [SerializeField] tk2dUIMask mask = default;
    [SerializeField] tk2dBaseSprite fpLevelIcon = default;
    [SerializeField] tk2dBaseSprite barBrightFX = default;
    [SerializeField] tk2dBaseSprite padlockIcon = default;

    List<tk2dBaseSprite> spriteList = null;

    //custom event
    public EventHandler OnBarFillComplete;

    private void Awake()
    {
        FP_ICON_LIST = new List<string>();
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_01");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_02");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_03");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_04");
    }

    public void Call()
    {
    }
}
