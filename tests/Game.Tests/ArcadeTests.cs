/*
 * Drives the arcade's whack-a-mole through simulated input. AtTheArcade starts a new game, walks
 * up to the machine and presses play. Play checks the spawner spots every tenth of a second,
 * presses the hole of a mole the rule picks and keeps the score that whack should give, which the
 * tests compare with the screen.
 */
using System;
using InControl;
using Xunit;

public class ArcadeTests
{
    /// <summary>
    /// Index i names the direction that whacks SpawnerSpots[i], so this order has to follow the
    /// order of the spots.
    /// </summary>
    static readonly string[] Holes = { "Up", "Left", "Down", "Right" };

    /// <summary>A new game, the player walked up to the arcade machine and playing its whack-a-mole.</summary>
    static GameRun AtTheArcade()
    {
        var game = new GameRun();
        game.NewGame();
        game.Hold("Up", 1.5f);
        Assert.Contains("PLAY", PlayerCharacter.Instance.characterInteractible.GetInteractStringList);
        game.Press("CONFIRM_BUTTON", 1f);
        return game;
    }

    /// <summary>Plays until the result shows: each mole that comes up is whacked when the rule says so; the score it should give.</summary>
    static int Play(GameRun game, Func<MoleID, bool> whack)
    {
        var spots = UIManager.WHACK_A_MOLE_GAME.GetComponentInChildren<SpawnSystemManager>().SpawnerSpots;
        int score = 0;
        for (float t = 0; t < 30f && !game.Screen.Contains("Time's up!"); t += 0.1f)
        {
            for (int i = 0; i < spots.Count; i++)
            {
                var mole = spots[i].Mole;
                if (mole == null || !whack(mole.GetMoleID)) continue;
                // A good mole adds 3, a normal one 1 and any other takes 2, clamped at 0. Whacking
                // a good then a bad mole gives 3 then 1; a bad one first gives 0.
                score = Math.Max(0, score + (mole.GetMoleID == MoleID.GOOD ? 3 : mole.GetMoleID == MoleID.NORMAL ? 1 : -2));
                HostInput.Press(Holes[i]);
                // At most one whack per step, so each counted mole gets its own press before the
                // next wait.
                break;
            }
            game.Wait(0.1f);
        }
        return score;
    }

    [Fact]
    public void At_the_arcade_the_player_whacks_the_moles_and_gets_the_score()
    {
        using var game = AtTheArcade();
        Assert.Equal(ControllerEnum.ControlType.UI, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.Contains("[Score] 0", game.Screen);

        int score = Play(game, id => true);

        Assert.Contains("Time's up!", game.Screen);
        Assert.Contains("[Score] " + score, game.Screen);
    }

    [Fact]
    public void Bad_moles_never_take_the_score_below_zero_and_leaving_ends_the_game()
    {
        using var game = AtTheArcade();
        Play(game, id => id == MoleID.BAD);
        Assert.Contains("[Score] 0", game.Screen);

        game.Press("CANCEL_BUTTON", 1f);
        Assert.Equal(ControllerEnum.ControlType.GAME, ControllerManager.CURRENT_ACTIVE_CONTROL);
        Assert.DoesNotContain("[Score]", game.Screen);
    }
}
