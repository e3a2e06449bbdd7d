/*
 * Shows the approval badge icon for the player's badge level and hides it at level zero or below;
 * Awake makes SetBadgeHUD PlayerData's level-up callback and replaces any earlier one.
 */
using System;
using Pathfinding.Util;
using UnityEngine;

public class BadgeHUD : MonoBehaviour
{
    private readonly string BADGE_SPRITE_ID = "UI_ICON_APPROVAL_0";


    [SerializeField]
    private tk2dSprite badgeSprite;

    private void Awake()
    {
        PlayerData.OnBadgeLevelUp = SetBadgeHUD;
    }

    public void Refresh()
    {
        int currentBadgeLevel = PlayerData.GetBadgeLevel;
        if (currentBadgeLevel <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        // For example, level 2 selects sprite UI_ICON_APPROVAL_02.
        badgeSprite.SetSprite(BADGE_SPRITE_ID + currentBadgeLevel.ToString());
    }

    private void SetBadgeHUD(object s, EventArgs e)
    {
        Refresh();
    }
}
