/*
 * A custom UI screen for badge info that holds a badge icon, two token counters and a blackscreen.
 * Calling it runs the base show logic, and the X button behaves the same as the circle button.
 */
using UnityEngine;
using InControl;
using TMPro;

public class BadgeInfoUI : ChemistCustomUI
{
    [Header("Badge Info")]
    [SerializeField]
    private tk2dSprite badgeIcon;

    [Header("Token Info")]
    [SerializeField]
    private TargetCounter token1Number;
    [SerializeField]
    private TargetCounter token2Number;

    [Header("Blackscreen")]
    [SerializeField]
    private tk2dBaseSprite blackscreen;

    

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        int level = PlayerData.GetBadgeLevel;
    }

    public override void SetDefault() { }

    public override void Navigate(int _x, int _y) { }

    public override void OnXButtonPress()
    {
        OnCircleButtonPress();
    }
}
