/*
 * Asset describing where a patient's diagnosis bed is: a position, a facing direction and a field
 * id stored as text, with the NPC id taken from the asset's own name.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New NPC Bed Data", menuName = "Chemist/NPC/NPC Bed Data")]
public class NpcBedData : ScriptableObject
{
    #region VARIABLES

    [SerializeField]
    Vector3 position;

    [SerializeField]
    string fieldID;

    [SerializeField]
    GlobalEnum.Direction playerDirection;

    #endregion VARIABLES

    #region GETTER

    public Vector3 GetDiagnosePosition
    {
        get { return position; }
    }

    public GlobalEnum.Direction GetDirection
    {
        get { return playerDirection; }
    }

    /// <summary>
    /// Parses the asset name as an NPC id and returns NONE when the name is not a member.
    /// </summary>
    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            NPCEnum.NpcID _npcId;

            if (!Enum.TryParse(this.name, out _npcId))
            {
                return NPCEnum.NpcID.NONE;
            }

            return _npcId;
        }
    }

    /// <summary>
    /// Parses the stored field text, returning NONE when it does not match a field id.
    /// </summary>
    public GlobalEnum.FieldID GetFieldID
    {
        get
        {
            GlobalEnum.FieldID _fieldID;

            if (!Enum.TryParse(fieldID, out _fieldID))
            {
                return GlobalEnum.FieldID.NONE;
            }

            return _fieldID;
        }
    }

    #endregion GETTER
}
