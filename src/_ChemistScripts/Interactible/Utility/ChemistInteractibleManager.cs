/*
 * Keeps a static list of interactive objects and resets chairs or doors across it. The list is
 * created lazily on the first REGISTER, so at least one registration must happen before either
 * reset runs. Duplicates are not checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChemistInteractibleManager 
{
    public static List<IInteractiveObject> interactiveObjectList;

    public static void REGISTER(IInteractiveObject obj)
    {
        if (interactiveObjectList == null)
        {
            interactiveObjectList = new List<IInteractiveObject>();
        }

        interactiveObjectList.Add(obj);
    }

    public static void RESET_CHAIR(List<NPCEnum.NpcID> npcList = null)
    {
        foreach (var obj in interactiveObjectList)
        {
            if (obj is ChairObject)
            {
                var chair = obj as ChairObject;

                // Condition to reset/reactivate PlayerCharacter
                if (chair.Character is PlayerCharacter)
                {
                    // A player's chair resets only when no filter is given or the filter contains
                    // NONE. For example, passing [NONE] resets only player chairs. The player
                    // branch always skips the NPC check.
                    if (npcList == null || npcList.Exists(x => x == NPCEnum.NpcID.NONE))
                    {
                        chair.Reset(null);
                    }
                    continue;
                }

                // Condition to reset/reactivate NPCs
                if(chair.Character is NPC)
                {
                    var npc = chair.Character as NPC;
                    // An NPC chair resets when there is no filter or the NPC's ID is listed.
                    // Chairs with any other occupant, or none, are left alone.
                    if (npcList == null || npcList.Exists(x => x == npc.GetNpcID))
                    {
                        chair.Reset(null);
                        continue;
                    }
                }
           }
        }
    }

    public static void RESET_DOOR()
    {
        foreach (var obj in interactiveObjectList)
        {
            if (obj is Door)
            {
                (obj as Door).ResetObject();
            }
        }
    }
}
