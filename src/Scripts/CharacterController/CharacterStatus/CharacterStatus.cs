/*
 * Holds a character's base and current stats and applies changes to them. INIT links the owning
 * player, and SetStatus installs the stat objects. CalculateStatus and ApplyStatus add signed
 * deltas, clamping health and stamina to 0..max and power and speed to at least 0. Max health is
 * base health plus an upgrade bonus. isDied follows health, and the player's Fainted runs only on
 * the step where health first reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatus : MonoBehaviour
{
    [SerializeField] private BaseStatus baseStatus;
    [SerializeField] private BaseStatus currentStatus;

    private PlayerCharacter player;
    private CharacterIDEnum.CharacterType characterType;
    private BaseStatus statusTools;
    /// <summary>
    /// Power percentages per combo step; with an empty list GetPowerMultiplier returns 100.
    /// </summary>
    private List<float> powerMultipliers = new List<float>();
    private int bonusHealth;
    private bool isDied;

    public void INIT(PlayerCharacter _player)
    {
        player = _player;
    }

    public void SetStatus(BaseStatus _baseStatus, BaseStatus _currentStatus, CharacterIDEnum.CharacterType _characterType)
    {
        characterType = _characterType;
        baseStatus = _baseStatus;
        currentStatus = _currentStatus;
        // Clamped on install so values outside 0..max from the passed object are pulled into
        // range.
        currentStatus.Health = Mathf.Clamp(currentStatus.Health, 0, maxHealth);
        currentStatus.Stamina = Mathf.Clamp(currentStatus.Stamina, 0, maxStamina);
        isDied = currentStatus.Health <= 0;
    }

    public void CalculateStatus(BaseStatus _status)
    {
        CalculateStatus(_status.Health, _status.Stamina, _status.Power, _status.Speed);
    }

    public void CalculateStatus(int _health, int _stamina, int _power, float _speed = 0f)
    {
        // The HUD is told only about nonzero changes and gets the requested delta, before
        // ApplyStatus clamps it.
        if (IsPlayer && UIManager.GAME_HUD != null)
        {
            if (_health != 0)
            {
                UIManager.GAME_HUD.GetHpBarHUD.OnValueChange(_health);
            }
            if (_stamina != 0)
            {
                UIManager.GAME_HUD.GetStaminaBarHUD.OnValueChange(_stamina);
            }
        }

        ApplyStatus(_health, _stamina, _power, _speed);
    }

    public void ApplyStatus(int _health, int _stamina, int _power, float _speed)
    {
        currentStatus.Health = Mathf.Clamp(currentStatus.Health + _health, 0, maxHealth);
        currentStatus.Stamina = Mathf.Clamp(currentStatus.Stamina + _stamina, 0, maxStamina);
        currentStatus.Power = Mathf.Max(0, currentStatus.Power + _power);
        currentStatus.Speed = Mathf.Max(0f, currentStatus.Speed + _speed);

        // Fainted runs once per death: isDied blocks repeats while health stays at 0, and any
        // later positive health clears it.
        if (currentStatus.Health <= 0 && !isDied)
        {
            isDied = true;
            if (IsPlayer)
            {
                player.Fainted();
            }
        }
        else if (currentStatus.Health > 0)
        {
            isDied = false;
        }
    }

    public void ResetStatus(int _restoreHealthPercent, int _restoreStaminaPercent)
    {
        // Integer math, for example max health 150 at 50 percent gives 75, and 33 percent of 10
        // gives 3.
        currentStatus.Health = Mathf.Clamp((maxHealth * _restoreHealthPercent) / 100, 0, maxHealth);
        currentStatus.Stamina = Mathf.Clamp((maxStamina * _restoreStaminaPercent) / 100, 0, maxStamina);
        currentStatus.Power = baseStatus.Power;
        currentStatus.Speed = baseStatus.Speed;
        isDied = currentStatus.Health <= 0;
    }

    public void FullRestore()
    {
        // The bonus is recomputed from the upgrade level rather than added, so repeated full
        // restores do not stack it.
        bonusHealth = ChemistUpgradeManager.GET_HEALTH_LEVEL * ChemistUpgradeManager.upgradeStatusSO.BonusUpgrageHP;
        ResetStatus(100, 100);
        RefreshBar();
    }

    public void UpgradeHealth()
    {
        bonusHealth += ChemistUpgradeManager.upgradeStatusSO.BonusUpgrageHP;
        // After the bonus rises, health is refilled to the new maximum.
        currentStatus.Health = maxHealth;
        isDied = false;
        RefreshBar();
    }

    public void UseTools()
    {
        // Spends the tool's stamina cost by passing it negated; SetStatusTools must have been
        // called first.
        CalculateStatus(0, -statusTools.Stamina, 0);
    }

    public void SetStatusTools(BaseStatus _statusTools)
    {
        statusTools = _statusTools;
    }

    public BaseStatus GetStatusTools()
    {
        return statusTools;
    }

    public void SetPowerMultipliers(List<float> _powerMultipliers)
    {
        powerMultipliers = (_powerMultipliers != null) ? _powerMultipliers : new List<float>();
    }

    public float GetPowerMultiplier(int _comboIndex)
    {
        if (powerMultipliers == null || powerMultipliers.Count == 0)
        {
            return 100f;
        }

        // An index past either end is clamped: with [100, 120, 150], combo 5 returns 150 and -1
        // returns 100.
        return powerMultipliers[Mathf.Clamp(_comboIndex, 0, powerMultipliers.Count - 1)];
    }

    private void RefreshBar()
    {
        if (IsPlayer && UIManager.GAME_HUD != null)
        {
            UIManager.GAME_HUD.GetHpBarHUD.SetBar(curHealth);
            UIManager.GAME_HUD.GetStaminaBarHUD.SetBar(curStamina);
        }
    }

    private bool IsPlayer { get { return player != null && characterType == CharacterIDEnum.CharacterType.PLAYER; } }

    public BaseStatus GetStatus { get { return currentStatus; } }
    public int maxHealth { get { return baseStatus.Health + bonusHealth; } }
    public int maxStamina { get { return baseStatus.Stamina; } }
    public int curHealth { get { return currentStatus.Health; } }
    public int curStamina { get { return currentStatus.Stamina; } }
    /// <summary>
    /// Example: 45 of 60 health gives 75.
    /// </summary>
    public float GetHealthPercent { get { return (maxHealth > 0) ? (curHealth * 100f) / maxHealth : 0f; } }
    public float GetStaminaPercent { get { return (maxStamina > 0) ? (curStamina * 100f) / maxStamina : 0f; } }
    public bool isEmptyStamina { get { return currentStatus.Stamina <= 0; } }
    public bool Is_Died { get { return isDied; } }
}
