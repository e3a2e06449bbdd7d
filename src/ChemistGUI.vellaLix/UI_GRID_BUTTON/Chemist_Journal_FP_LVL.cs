/*
 * Shows a journal entry's level icon and fills its 50-wide bar by setting a tk2d mask to 50 × (1 −
 * percentage). A level of 0 or below hides the object and zeroes the mask.
 */
using System.Collections.Generic;
using UnityEngine;

public class JournalFPLevelInfo : MonoBehaviour
{
    const float BAR_WIDTH = 50;

    List<string> FP_ICON_LIST;

    [SerializeField] tk2dSprite fpLevelIcon = default;
    [SerializeField] tk2dUIMask mask = default;

    private void Awake()
    {
        FP_ICON_LIST = new List<string>();
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_01");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_02");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_03");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_04");
        FP_ICON_LIST.Add("UI_ICON_FP_LEVEL_05");
    }

    public void Set(float _fpPercentage, int _fpLevel)
    {

        this.gameObject.SetActive(_fpLevel > 0);

        Vector2 _maskCache = mask.size;

        _maskCache.x = 0;

        if(_fpLevel > 0)
        {
            // Levels map to list index level − 1, so only levels 1 to 5 have an icon.
            fpLevelIcon.SetSprite(FP_ICON_LIST[_fpLevel-1]);

            _maskCache.x = BAR_WIDTH - BAR_WIDTH * _fpPercentage;
        }

        mask.size = _maskCache;

        mask.Build();
    }
}
