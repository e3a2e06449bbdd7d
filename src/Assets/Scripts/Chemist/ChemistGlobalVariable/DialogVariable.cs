/*
 * Serializable pair of an NPC ID string and DialogData. GetNpcID parses the string and yields NONE
 * when it is empty or not an enum name, and its setter writes the name back.
 */
using System;
using UnityEngine;
using Linq = System.Linq.Enumerable;

[Serializable]
public class DialogDataStack
{
    [HideInInspector]
    public string npcID;
    public DialogData dialogData;

    public DialogDataStack()
    {
        dialogData = new DialogData(NPCEnum.NpcID.NONE, "");
    }

    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            NPCEnum.NpcID tempNpc;
            if (!Enum.TryParse(npcID, out tempNpc)) { return NPCEnum.NpcID.NONE; }
            return tempNpc;
        }
        set
        {
            npcID = value.ToString();
        }
    }
}
