/*
 * Checks the tailor's cloth colours: a locked colour is bought, refused without the gold, and an
 * open colour is taken for nothing. AtTheTailorsClothColours walks a new game to the counter by
 * holding Up and Left together, then opens the colour list. Each test presses through that list
 * and compares PlayerData with the colour that the player's material draws.
 */
using System.Reflection;
using InControl;
using UnityEngine;
using Xunit;

public class TailorTests
{
    /// <summary>
    /// The third colour, as bought in the first test; it is compared by exact equality, so every
    /// component must match.
    /// </summary>
    static readonly Color Green = new Color(0.3f, 0.45f, 0.3f, 1f);

    /// <summary>A new game, the player walked up-left to the tailor's counter and the tailor's UI open on the cloth colours.</summary>
    static GameRun AtTheTailorsClothColours()
    {
        var game = new GameRun();
        game.NewGame();
        // Holding both keys at once gives a diagonal walk; they are released after the wait so
        // that later presses don't keep moving the player.
        HostInput.Hold("Up");
        HostInput.Hold("Left");
        game.Wait(1.5f);
        HostInput.Release("Up");
        HostInput.Release("Left");
        Assert.Contains("SHOP", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);
        Assert.Contains("[buttonTxt] Cloth color", game.Screen);
        foreach (var a in new[] { "Down", "Down", "Down", "Down", "CONFIRM_BUTTON" }) game.Press(a);
        return game;
    }

    /// <summary>
    /// Reads the player's private torso material by reflection, so the test sees the colour
    /// actually drawn and not only the stored one.
    /// </summary>
    static Color PlayersCloth() =>
        ((Material)typeof(PlayerCharacter).GetField("torsoMaterial", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(PlayerCharacter.Instance)).GetColor("_ClothColor");

    [Fact]
    public void At_the_tailor_a_locked_cloth_colour_is_bought_and_the_player_wears_it_with_a_new_hair_style()
    {
        using var game = AtTheTailorsClothColours();
        Assert.False(PlayerData.GetClothColorLockState[1]);
        Assert.True(PlayerData.GetClothColorLockState[2]);

        // the third colour (locked) bought for 500; back; the third hair style chosen; the tailor left
        foreach (var a in new[] { "Right", "Right", "CONFIRM_BUTTON", "CANCEL_BUTTON", "Up", "Up", "Up", "CONFIRM_BUTTON", "Right", "Right", "CONFIRM_BUTTON" })
            game.Press(a);
        // Starting from 500 gold, the locked colour's 500 leaves 0.
        Assert.Equal(0, PlayerData.GetGold);
        Assert.False(PlayerData.GetClothColorLockState[2]);
        game.Press("CANCEL_BUTTON", 1f);

        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Equal(Green, PlayerData.CLOTH_COLOR);
        Assert.Equal(Green, PlayersCloth());
        Assert.Equal(2, PlayerData.HAIR_STYLE_ID);
    }

    [Fact]
    public void Without_the_gold_a_locked_colour_is_refused_and_an_open_one_is_free()
    {
        using var game = AtTheTailorsClothColours();
        // Spending 100 leaves 400, which is less than the locked colour's 500.
        PlayerData.SpendGold(100);
        var before = PlayerData.CLOTH_COLOR;

        foreach (var a in new[] { "Right", "Right", "CONFIRM_BUTTON" }) game.Press(a);
        Assert.Contains("Not enough money.", game.Screen);
        Assert.Equal((400, before), (PlayerData.GetGold, PlayerData.CLOTH_COLOR));
        Assert.True(PlayerData.GetClothColorLockState[2]);

        // the notice closed, the second colour (open) taken for nothing
        foreach (var a in new[] { "CONFIRM_BUTTON", "Left", "CONFIRM_BUTTON" }) game.Press(a);
        Assert.DoesNotContain("Not enough money.", game.Screen);
        Assert.Equal(400, PlayerData.GetGold);
        Assert.Equal(new Color(0.5f, 0.25f, 0.2f, 1f), PlayerData.CLOTH_COLOR);
    }
}
