/*
 * Links an NPC to dialog rooms held by DialogRoomManager. NpcJoinDialogRoom looks a room up by its
 * numeric ID, joins it and sets isInDialogRoom, or logs an error if the room is missing. Pause and
 * resume switch room updates off and on for each room holding NPCManager's temp character, cast to
 * NPC.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCDialogRoom
{
    public bool isInDialogRoom { get; set; }

    List<DialogRoom> dialogRooms;

    public void Reset(MainCharacter newCharacter)
    {
    }

    public void NpcJoinDialogRoom(MainCharacter newMainChar, GlobalEnum.DialogRoomEnum roomID)
    {
        DialogRoom room = DialogRoomManager.GET_ROOM((int)roomID);
        if (!room)
        {
            Debug.LogError("not found dialog room!");
        }
        else
        {
            room.JoinDialogRoom(newMainChar);
            isInDialogRoom = true;
        }
    }

    public void PauseRelatedDialogRoom()
    {
        foreach (DialogRoom room in DialogRoomManager.FIND_ROOM_WITH_NPC((NPC)World.GET_NPC_MANAGER.GetTempCharacter))
        {
            room.OffRoomUpdate();
        }
    }

    public void ResumeRelatedDialogRoom()
    {
        foreach (DialogRoom room in DialogRoomManager.FIND_ROOM_WITH_NPC((NPC)World.GET_NPC_MANAGER.GetTempCharacter))
        {
            room.OnRoomUpdate();
        }
    }
}
