/*
 * Plays fights in the plains from a new game. GoToTheField walks down into the plains, Blob finds
 * the one active enemy and Attack presses the attack button until a condition holds. The tests
 * check loot and kill counts, which tool breaks a rock, an enemy that comes back only with the
 * next day's data, the wake-up after a defeat and how the enemy's level scales damage.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>From the new game's start, down the road into the portal that leads to the plains; then the day's blob shows up.</summary>
    internal static void GoToTheField(GameRun game, System.Action<EnemyData> blobData = null)
    {
        game.NewGame();
        // The callback edits the green blob's entry in the enemy data pool before the plains are
        // entered, so the blob that spawns there already carries the change. The tests set its
        // level and attack multiplier this way.
        blobData?.Invoke(AssetsManager.Instance.enemyDataPool.Find(e => e.monsterID == MonsterEnum.MonsterID.GREEN_BLOB));
        HostInput.Hold("Down");
        // At most 40 waits of a quarter second each, ten seconds of game time, for the region to
        // switch; the key is released either way.
        for (int i = 0; i < 40 && RegionDataManager.SelectedMapRegion != GlobalEnum.MapRegion.PLAINS; i++) game.Wait(0.25f);
        HostInput.Release("Down");
        game.Wait(1.2f);
    }

    /// <summary>
    /// Null when no enemy is active; SingleOrDefault throws if more than one is.
    /// </summary>
    static Enemy Blob => Object.FindObjectsOfType<Enemy>().SingleOrDefault(e => e.gameObject.activeInHierarchy);

    /// <summary>Turned to the blob (it comes from the right) and hit until it falls.</summary>
    internal static void SlayTheBlob(GameRun game)
    {
        var blob = Blob;
        game.Press("Right", 0.05f);
        Attack(game, () => !blob.gameObject.activeSelf);
    }

    static int Slain(MonsterEnum.MonsterID id)
    {
        // Saved first so that the save object's slain list holds the current kills before they are
        // summed.
        BattleManager.SaveData();
        return SaveSystemManager.saveObject.enemySlainDatas.Where(d => d.monsterID == id).Sum(d => d.qty);
    }

    internal static void Attack(GameRun game, System.Func<bool> until)
    {
        // At most 20 attacks, one second apart, stopping as soon as the condition holds.
        for (int i = 0; i < 20 && !until(); i++) game.Press("PETAK", 1f);
    }

    [Fact]
    public void In_the_field_the_blob_attacks_the_player_who_kills_it_and_picks_up_its_loot()
    {
        using var game = new GameRun();
        GoToTheField(game);
        var player = PlayerCharacter.Instance;
        var blob = Blob;
        Assert.Equal(MonsterEnum.MonsterID.GREEN_BLOB, blob.GetID);

        SlayTheBlob(game);
        game.Wait(3f);

        Assert.False(blob.gameObject.activeSelf);
        Assert.True(player.characterStatus.curHealth < 150);
        Assert.Equal(1, Slain(MonsterEnum.MonsterID.GREEN_BLOB));
        Assert.Equal(2, PlayerData.GetInventoryData.Where(x => x.itemID == ItemEnum.ItemID.MATERIAL_STICKY_JELLY).Sum(x => x.itemQty));
    }

    [Fact]
    public void Tools_are_put_away_in_town_and_only_the_hammer_breaks_the_rock()
    {
        using var game = new GameRun();
        game.NewGame();
        var player = PlayerCharacter.Instance;
        game.Press("PETAK", 0.1f);
        Assert.NotEqual(GlobalEnum.TypeAnimation.Atk1, player.characterAnimation.CurrentAnimation);

        GoToTheField(game);
        var rock = Object.FindObjectsOfType<ResourcesObject>().Single(r => r.RESOURCES_ID == ResourcesEnum.ResourcesID.ROCK_LIMESTONE_PLAINS);
        game.Hold("Left", 3.5f);
        game.Press("PETAK", 1.5f);
        // The swing with the starting tool leaves stamina at 145 and the rock's health at 20. The
        // rock only breaks after L1 switches to the hammer.
        Assert.Equal(145, player.characterStatus.curStamina);
        Assert.Equal(20, rock.GetStatus.Health);

        game.Press("L1_BUTTON", 0.2f);
        Assert.Equal(GlobalEnum.WeaponTypeEnum.HAMMER, player.WeaponType);
        Attack(game, () => rock.IsDied);
        game.Wait(3f);
        Assert.Equal(20, PlayerData.GetStone);
        Assert.Contains("[numberText] 20", game.Screen);
    }

    [Fact]
    public void A_slain_enemy_stays_dead_for_the_day_and_the_next_day_brings_a_new_one()
    {
        using var game = new GameRun();
        GoToTheField(game);
        Blob.Kill();
        game.Wait(2f);
        Assert.Null(Blob);

        // Leaving and coming back on the same day brings no blob. Only after the per-day data is
        // generated again does it return, with health 20.
        RegionDataManager.SET_NEW_REGION(GlobalEnum.MapRegion.CITY);
        RegionDataManager.SET_NEW_REGION(GlobalEnum.MapRegion.PLAINS);
        game.Wait(1.5f);
        Assert.Null(Blob);

        RegionDataManager.SET_NEW_REGION(GlobalEnum.MapRegion.CITY);
        TempSavePerDayManager.Instance.GENERATE();
        RegionDataManager.SET_NEW_REGION(GlobalEnum.MapRegion.PLAINS);
        game.Wait(1.5f);
        Assert.Equal(20, Blob.characterStatus.curHealth);
    }

    [Fact]
    public void Beaten_in_the_plains_on_the_first_day_the_player_wakes_late_the_next_day()
    {
        using var game = new GameRun();
        GoToTheField(game, data => data.atkMultiplier = 100);
        Assert.Contains("[dateText] UI/UI_MONDAY", game.Screen);

        // An attack multiplier of 100 lets the blob beat the player. The test waits up to 30
        // seconds for the Tuesday text, then 10 more, and expects hour 10 of day 2.
        Assert.True(game.WaitFor("UI/UI_TUESDAY", 30f), game.Screen);
        game.Wait(10f);

        Assert.Equal((TimeEnum.DayID.TUESDAY, 2, 10), (TimeManager.GET_DAY_ID, TimeManager.GET_DAY_COUNT, TimeManager.GET_TIME_IN_HOUR));
        Assert.Contains("[dateText] UI/UI_TUESDAY", game.Screen);
    }

    [Theory]
    [InlineData(0, 10, 10)]
    [InlineData(1, 5, 20)]
    public void An_enemy_above_the_tool_level_takes_less_damage_and_deals_more(int level, int damageTaken, int damageDealt)
    {
        using var game = new GameRun();
        GoToTheField(game, data => { data.level = level; data.atkMultiplier = 2; });
        var player = PlayerCharacter.Instance;
        var blob = Blob;

        // The blob starts at 20 health. At level 0 the hit of 10 leaves it at 10; at level 1 it
        // takes only 5 and is left at 15. The damage the calculator reports rises from 10 to 20.
        blob.HitAndApplyDamage(player, 10, Vector3.zero);
        BattleCalculator.Calculator(CharacterIDEnum.CharacterType.PLAYER, player, blob, out _, out int damage);

        Assert.Equal(20 - damageTaken, blob.characterStatus.curHealth);
        Assert.Equal(damageDealt, damage);
    }
}
