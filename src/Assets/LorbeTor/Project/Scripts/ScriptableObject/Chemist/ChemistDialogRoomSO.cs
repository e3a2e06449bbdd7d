/*
 * Dialog room asset that stores its ID and NPCs as strings, parsed to enums on read with NONE as
 * the fallback.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChemistDialogRoomSO : ScriptableObject
{
    public string dialogRoomID;
    public List<string> dialogRoomNPC;

    /// <summary>
    /// An unparseable entry yields NONE. An index outside dialogRoomNPC throws
    /// ArgumentOutOfRangeException before any parsing happens.
    /// </summary>
    public NPCEnum.NpcID GetDialogRoomNPC(int index)
    {
        if (!System.Enum.TryParse(dialogRoomNPC[index], out NPCEnum.NpcID id))
        {
            return NPCEnum.NpcID.NONE;
        }
        return id;
    }

    public ChemistDialogRoomEnum.ChemistDialogRoomID GetDialogRoomID
    {
        get
        {
            if (!System.Enum.TryParse(dialogRoomID, out ChemistDialogRoomEnum.ChemistDialogRoomID id))
            {
                return ChemistDialogRoomEnum.ChemistDialogRoomID.NONE;
            }
            return id;
        }
    }

    public List<DialogRoomVariant> dialogRoomSequenceVar;
}
