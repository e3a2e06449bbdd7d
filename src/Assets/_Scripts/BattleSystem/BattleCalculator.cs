/*
 * Works out the damage and a result flag for one hit on an enemy, on the player, or on a resource
 * object. Enemy and resource targets use their kill rules when they have them. Without rules they
 * take the player's power, scaled by the current combo. Hits on the player use the enemy's power,
 * multiplied by its attack multiplier when the enemy outlevels the player's selected tools.
 */
using ChemistBattleAI;

public static class BattleCalculator
{
    public static void Calculator(CharacterIDEnum.CharacterType _type, PlayerCharacter _player, Enemy _enemy, out bool _result, out int _damage)
    {
        // These defaults stand for any type the switch does not handle: result false, damage zero.
        _result = false;
        _damage = 0;

        switch (_type)
        {
            case CharacterIDEnum.CharacterType.ENEMY:
                if (_enemy.RulesToKill != null)
                {
                    _enemy.RulesToKill.CheckRules(_player, _enemy.LEVEL, _enemy, out _result, out _damage);
                }
                else
                {
                    _result = true;
                    _damage = PlayerPower(_player);
                }
                break;

            // Example: power 10, atkMultiplier 3, enemy level 5 against tools level 3 gives 30 and
            // _result true. With tools level 5 the damage stays 10 and _result stays false.
            case CharacterIDEnum.CharacterType.PLAYER:
                _damage = _enemy.characterStatus.GetStatus.Power;
                if (_enemy.Data != null && _enemy.Data.atkMultiplier > 1 && _enemy.LEVEL > _player.SelectedTools.ToolsLevel)
                {
                    _damage *= _enemy.Data.atkMultiplier;
                    _result = true;
                }
                break;
        }
    }

    public static void Calculator(CharacterIDEnum.CharacterType _type, PlayerCharacter _player, ResourcesObject _resources, out bool _result, out int _damage)
    {
        _result = false;
        _damage = 0;

        // Any other type returns the false/0 defaults.
        if (_type != CharacterIDEnum.CharacterType.RESOURCES)
            return;

        Rules _rules = _resources.RULES_TO_KILL;
        if (_rules != null)
        {
            _rules.CheckRules(_player, _resources.LEVEL, null, out _result, out _damage);
        }
        else
        {
            _result = true;
            _damage = PlayerPower(_player);
        }
    }

    private static int PlayerPower(PlayerCharacter _player)
    {
        int _power = _player.characterStatus.GetStatusTools().Power;
        // The multiplier is looked up by combo stack count minus one and treated as a percentage,
        // then truncated: multiplier 150 with power 33 gives 4950/100 = 49.
        return (int)((_player.characterStatus.GetPowerMultiplier(_player.characterAnimation.stackingCombo.Count - 1) * (float)_power) / 100f);
    }
}
