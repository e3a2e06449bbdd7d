/*
 * Serializable step of a rhythm pattern. The input is stored as its enum name and parsed on read,
 * giving NONE when the text does not parse.
 */
using System;
using UnityEngine;
using GlobalEnum;

[Serializable]
public class RhythmPatternData
{
    [HideInInspector] public string inputID;
    public float tickRate;
    public MiniGameEnum.MiniGameInputID GetInputID
    {
        get
        {
            if (!Enum.TryParse(inputID, out MiniGameEnum.MiniGameInputID _id))
                return MiniGameEnum.MiniGameInputID.NONE;
            else
                return _id;
        }
        set => inputID = value.ToString();
    }
}
