/*
 * Records which dialog room, if any, an NPC has joined, so event code can pause or resume that
 * room and Reset can make the NPC leave it.
 */
using UnityEngine;
using ChemistDialogRoomEnum;

public class NPCDialogRoom
{
    public bool isInDialogRoom = false;
    private DialogRoom currentDialogRoom;

    public void NpcJoinDialogRoom(NPC npc, ChemistDialogRoomID roomID)
    {
        this.isInDialogRoom = true;
        this.currentDialogRoom = DialogRoomManager.FIND_ROOM_WITH_ID(roomID);
        this.currentDialogRoom.JoinDialogRoom(npc);
    }

    public void PauseRelatedDialogRoom()
    {
        // Pause and resume do nothing until NpcJoinDialogRoom has run.
        if (!isInDialogRoom)
            return;

        this.currentDialogRoom.PauseDialogRoom();
    }

    public void ResumeRelatedDialogRoom()
    {
        if (!isInDialogRoom)
            return;

        this.currentDialogRoom.ResumeDialogRoom();
    }

    public void Reset(NPC npc)
    {
        this.isInDialogRoom = false;

        if (this.currentDialogRoom != null)
            this.currentDialogRoom.LeaveDialogRoom(npc);
    }
}
