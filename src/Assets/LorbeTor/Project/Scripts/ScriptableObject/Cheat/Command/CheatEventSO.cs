/*
 * A single cheat command record that stores its settings as strings or numbers, with getters that
 * parse the strings into game enums. Each getter uses Enum.TryParse and returns a fixed fallback
 * when the string is null, empty or matches no member, so bad data does not throw here. The fields
 * are grouped by command kind, and a given command type reads only its own group.
 */
using UnityEngine;
using Sirenix.Serialization;

[System.Serializable]
public class CheatCommand
{
    // MASTER
    [HideInInspector]
    public string commandType;
    /// <summary>
    /// The setter ignores its value, so the type can only be changed by writing commandType.
    /// </summary>
    public CheatCommandType GetCheatCommandType
    {
        get
        {
            if (!System.Enum.TryParse(commandType, out CheatCommandType type))
            {
                return CheatCommandType.None;
            }
            return type;
        }
        set
        {

        }
    }

    public string eventID;
    public string questID;

    // TELEPORT

    public Vector2 position;
    public string field;
    /// <summary>
    /// An unknown or empty field name yields FieldID.NONE.
    /// </summary>
    public GlobalEnum.FieldID GetField
    {
        get
        {
            if (!System.Enum.TryParse(this.field, out GlobalEnum.FieldID f))
            {
                return GlobalEnum.FieldID.NONE;
            }
            return f;
        }
    }
    // TIME


    public string day;
    /// <summary>
    /// Falls back to MONDAY, and the weather getter falls back to NORMAL. An unset day or weather
    /// therefore reads as those real values, not as a none value.
    /// </summary>
    public TimeEnum.DayID GetDay
    {
        get
        {
            if (!System.Enum.TryParse(day, out TimeEnum.DayID d))
            {
                return TimeEnum.DayID.MONDAY;
            }
            return d;
        }
    }

    public string weather;
    public TimeEnum.WeatherState GetWeather
    {
        get
        {
            if (!System.Enum.TryParse(weather, out TimeEnum.WeatherState d))
            {
                return TimeEnum.WeatherState.NORMAL;
            }
            return d;
        }
    }

    public float time;
    public float timeScale;

    // ITEM
    public string item;
    public int qty;

    /// <summary>
    /// EMPTY is the fallback for an unknown item name. qty is stored separately and is not checked
    /// here.
    /// </summary>
    public ItemEnum.ItemID GetItem
    {
        get
        {
            if (!System.Enum.TryParse(item, out ItemEnum.ItemID d))
            {
                return ItemEnum.ItemID.EMPTY;
            }
            return d;
        }
    }
    // RELATIONSHIP
    public string npc;
    public int fpLevel;
    public int repLevel;

    public NPCEnum.NpcID GetNPC
    {
        get
        {
            if (!System.Enum.TryParse(npc, out NPCEnum.NpcID d))
            {
                return NPCEnum.NpcID.NONE;
            }
            return d;
        }
    }
    // BADGE
    public int badgeLevel;

    // UPGRADE
    public string upgradeID;

    /// <summary>
    /// True only for the PlayEvent and TriggerEvent names, compared as exact strings against
    /// commandType, so case must match.
    /// </summary>
    bool IsEventType => commandType == nameof(CheatCommandType.PlayEvent) || commandType == nameof(CheatCommandType.TriggerEvent);
}
