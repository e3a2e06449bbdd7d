/*
 * Runs an ambient group conversation between a fixed set of NPCs. INIT builds the participant list
 * and the variants from a ChemistDialogRoomSO. Each NPC then calls JoinDialogRoom, and once all
 * have joined and none is busy with an interaction, StartDialogRoom picks a random variant and
 * fills the line sequence. NpcDialogRoomUpdate must be called every frame: it drives a timer
 * through DELAY (0.5 s), CHAT (3 s) and, after the last line, REST (5 s) before looping. A
 * participant leaving ends the room at the next line, and pausing freezes it until
 * ResumeDialogRoom.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Linq = System.Linq.Enumerable;

[Serializable]
public class NPCParticipant
{
    public NPC npc;
    /// <summary>
    /// True while the NPC has joined; cleared by LeaveDialogRoom and EndDialogRoom.
    /// </summary>
    public bool status;
}

[Serializable]
public class DialogRoom
{
    private enum NpcDialogRoomState
    {
        NONE,
        DELAY,
        CHAT,
        REST
    }

    [SerializeField]
    private ChemistDialogRoomEnum.ChemistDialogRoomID npcDialogRoomID;
    [SerializeField]
    private List<NPCParticipant> participantNpcList;
    private List<DialogRoomVariant> dialogDataVariant;
    private List<DialogData> dialogDataSequence;
    private List<NPCEnum.NpcID> dialogNpcList;

    /// <summary>
    /// Average of participant positions, set in JoinDialogRoom; the player counts as near when
    /// within 200 units of it.
    /// </summary>
    private Vector2 dialogRoomMiddlePoint;

    /*CURRENT VAR*/
    [SerializeField] private NPC currentNPC;
    [SerializeField] private int currentDialogID = 0;
    [SerializeField] private int totalDialog;
    [SerializeField] private int resetCount;
    /// <summary>
    /// Index in participantNpcList of the NPC who speaks the following line, or -1 when FindIndex
    /// finds none.
    /// </summary>
    private int nextNPCIndex;
    [SerializeField] private bool isInRadius;
    private bool pauseDialogRoom;
    [SerializeField] private bool pendingStart;

    private NpcDialogRoomState dialogRoomState;
    private float timeElapsed;

     public bool isActive = false;

    #region PUBLIC FUNCTIONS
    public void INIT(ChemistDialogRoomSO dialogRoomSO)
    {
        this.npcDialogRoomID = dialogRoomSO.GetDialogRoomID;
        participantNpcList = new List<NPCParticipant>();
        this.dialogDataVariant = new List<DialogRoomVariant>();
        this.dialogNpcList = new List<NPCEnum.NpcID>();
        this.dialogDataSequence = new List<DialogData>();

        //PLACEHOLDER
        for (int i = 0; i < 4; i++)
        {
            // Four placeholder lines are created, and StartDialogRoom overwrites them in place
            // with Set at index i. Variants are therefore expected to hold at most four NPC IDs,
            // and totalDialog always equals this count.
            DialogData temp = new DialogData(NPCEnum.NpcID.NONE, "");
            this.dialogDataSequence.Add(temp);
        }

        foreach (DialogRoomVariant v in dialogRoomSO.dialogRoomSequenceVar)
        {
            DialogRoomVariant temp = new DialogRoomVariant();
            temp.variant = v.variant;
            temp.npcIDList = v.npcIDList;
            this.dialogDataVariant.Add(temp);
        }

        foreach (string npc in dialogRoomSO.dialogRoomNPC)
        {
            NPCEnum.NpcID tempNpcID;
            if (Enum.TryParse(npc, out tempNpcID))
            {
                participantNpcList.Add(new NPCParticipant() { npc = NPCManager.GET_NPC(tempNpcID), status = false});
            }
            else
            {
                // On an unparseable name the error is logged and INIT returns, so later names in
                // the list are not added.
                Debug.LogError("Error Adding Dialog Room Participant " + npc);
                return;
            }
        }
    }

    public void NpcDialogRoomUpdate()
    {
        // While the room is inactive, paused or during a global event, nothing updates, including
        // the timer.
        if (!isActive || pauseDialogRoom || ChemistEventManager.ON_EVENT) { return; }

        // Example: a player 150 units from the midpoint makes every participant's bubble show,
        // while at 250 units each NPC gets TransitionBubbleText instead.
        bool isNearPlayer = Vector2.Distance(PlayerCharacter.Instance.LOCAL_POSITION, this.dialogRoomMiddlePoint) < 200;
        if (isNearPlayer) 
        {
            isInRadius = true;
            for (int i= 0; i < participantNpcList.Count; i++)
            {
                participantNpcList[i].npc.GetNpcBubbleText.Show();
            }
        }
        else
        {
            isInRadius = false;
            for (int i = 0; i < participantNpcList.Count; i++)
            {
                participantNpcList[i].npc.TransitionBubbleText();
            }
        }

        this.timeElapsed += Time.deltaTime;
        switch (this.dialogRoomState)
        {
            case NpcDialogRoomState.DELAY:
                if (this.timeElapsed >= 0.5f)
                {
                    NextDialog();
                }
                break;
            case NpcDialogRoomState.CHAT:
                if (this.timeElapsed >= 3.0f)
                {
                    this.currentNPC.GetNpcBubbleText.Hide();
                    this.timeElapsed = 0;
                    this.dialogRoomState = NpcDialogRoomState.DELAY;
                }
                break;
            case NpcDialogRoomState.REST:
                if (this.timeElapsed >= 5.0f)
                {
                    this.timeElapsed = 0;
                    this.dialogRoomState = NpcDialogRoomState.DELAY;
                }
                break;
            case NpcDialogRoomState.NONE:
                break;
        }
    }

    public void StartDialogRoom()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can be
        // chosen. At least one variant is required, because reading index 0 of an empty list
        // throws.
        int randomVariant = UnityEngine.Random.Range(0, this.dialogDataVariant.Count);

        List<NPCEnum.NpcID> tempList = this.dialogDataVariant[randomVariant].npcIDList;
        char tempVariant = this.dialogDataVariant[randomVariant].variant;
        for(int i = 0; i < tempList.Count; i++)
        {
            NPCEnum.NpcID tempNPCID = tempList[i];
            // Builds line IDs as room_variant_npc_0N, with N counting from 1: room R, variant 'B'
            // and NPC N at i = 1 give R_B_N_02.
            string tempIDString = string.Format("{0}_{1}_{2}_0{3}", this.npcDialogRoomID, tempVariant, tempNPCID.ToString(), (i+1).ToString());
            this.dialogDataSequence[i].Set(tempNPCID, tempIDString);
        }

        this.totalDialog = this.dialogDataSequence.Count;
        this.currentDialogID = -1;

        this.nextNPCIndex = participantNpcList.FindIndex(x => x.npc.GetNpcID == dialogDataSequence[currentDialogID + 1].GetNpcID);

        timeElapsed = 0;
        this.dialogRoomState = NpcDialogRoomState.DELAY;

        this.isActive = true;
    }

    private void NextDialog()
    {
        resetCount = 0;
        currentDialogID++;

        /* ENDING DIALOG */
        if (currentDialogID >= this.totalDialog)
        {
            if (participantNpcList.Where(x => x.status).Count() < participantNpcList.Count)
            {
                EndDialogRoom();
                return;
            }

                 
            ResetDialog();
            return;
        }

        if (currentDialogID + 1 < this.totalDialog)
        {
            nextNPCIndex = participantNpcList.FindIndex(x => x.npc.GetNpcID == dialogDataSequence[currentDialogID + 1].GetNpcID);
        }
        else
        {
            nextNPCIndex = participantNpcList.FindIndex(x => x.npc.GetNpcID == dialogDataSequence[0].GetNpcID);
        }

        // This check ends the room before a line is spoken if a participant left since the
        // previous line.
        if (participantNpcList.Where(x => x.status).Count() < participantNpcList.Count)
        {
            EndDialogRoom();
            return;
        }


        timeElapsed = 0;
        this.dialogRoomState = NpcDialogRoomState.CHAT;

        DialogData tempDialog = this.dialogDataSequence[currentDialogID];
        // Enum.Parse throws if npcIDString is not an NpcID name. The speaker is looked up again
        // for each line.
        NPCEnum.NpcID tempID = (NPCEnum.NpcID)Enum.Parse(typeof(NPCEnum.NpcID), tempDialog.npcIDString);
        this.currentNPC = NPCManager.GET_NPC((NPCEnum.NpcID)tempID);
        this.currentNPC.Chat(tempDialog);
    }

    private void ResetTime()
    {
        // Only the first call after resetCount is cleared (by NextDialog or JoinDialogRoom) can
        // zero the timer, and only once more than 1 s has passed; later calls just add to the
        // count.
        if (this.resetCount < 1 && this.timeElapsed > 1.0f)
        {
            this.timeElapsed = 0;
        }
        this.resetCount++;
    }

    public void JoinDialogRoom(NPC _npc)
    {
        resetCount = 0;
        // Check if NPC is exist in NPC List
        if (!participantNpcList.Exists(x => x.npc == _npc))
        {
            return;
        }

        // Check if NPC is already exist in Dialoq Room
        if (participantNpcList.Find(x => x.npc == _npc).status)
            return;


        // Non-participants and repeat joins have already returned, so each NPC adds to the joined
        // count only once.
        participantNpcList.Find(x => x.npc == _npc).status = true;

        int count = participantNpcList.Where(x => x.status).Count();
        int totalNpc = participantNpcList.Count();

        float tempX = 0;
        float tempY = 0;

        // The midpoint averages the first count entries of the participant list, in list order;
        // positions (0, 0) and (100, 50) give (50, 25).
        for (int i = 0;  i <count; i++ )
        {
            tempX += participantNpcList[i].npc.transform.localPosition.x;
            tempY += participantNpcList[i].npc.transform.localPosition.y;
        }

        this.dialogRoomMiddlePoint = new Vector2(tempX / count, tempY / count);

        // When the last NPC joins while a participant is mid-interaction, pendingStart is set
        // instead, and ResumeDialogRoom starts the room later.
        if (count >= totalNpc)
        {
            if (!participantNpcList.Select(x => x.npc.onInteract).Contains(true))
            {
                StartDialogRoom();
            }
            else
            {
                this.pendingStart = true;
            }
        }        
    } 
    
    public void PauseDialogRoom()
    {
        foreach(NPCParticipant temp in participantNpcList)
        {
            temp.npc.GetNpcBubbleText.Hide();
        }

        // Update returns early while paused, so the timer and state stay frozen.
        pauseDialogRoom = true;
    }

    public void ResumeDialogRoom()
    {
        if (this.pendingStart)
        {
            StartDialogRoom();
            this.pendingStart = false;

            this.pauseDialogRoom = false;
            return;
        }

        this.pauseDialogRoom = false;

        // Without a pending start, the room resumes in DELAY and the next NextDialog moves past
        // currentDialogID, so a line cut off by the pause is not repeated.
        this.timeElapsed = 0;
        this.dialogRoomState = NpcDialogRoomState.DELAY;
        Debug.Log("PREPARE FOR NEXT DIALOG");
    }

    public void LeaveDialogRoom(NPC npc)
    {
        if (!participantNpcList.Exists(x => x.npc == npc))
        {
            return;
        }

        // Only the flag is cleared; the room ends at its next NextDialog, when the membership
        // check fails.
        participantNpcList.Find(x => x.npc == npc).status = false;
    }

    public void ResetDialog()
    {
        this.currentDialogID = -1;
        this.nextNPCIndex = participantNpcList.FindIndex(x => x.npc.GetNpcID == dialogDataSequence[currentDialogID + 1].GetNpcID);
        timeElapsed = 0;
        this.dialogRoomState = NpcDialogRoomState.REST;
    }

    public void EndDialogRoom()
    {
        for (int i = 0; i < participantNpcList.Count; i++)
        {
            participantNpcList[i].npc.GetNpcBubbleText.Hide();
            // Clearing every status means all NPCs must call JoinDialogRoom again before the room
            // can restart.
            participantNpcList[i].status = false;
        }

        this.isActive = false;
        timeElapsed = 0;
        this.dialogRoomState = NpcDialogRoomState.NONE;
    }

    #endregion

    #region GETTER & SETTER

    public List<NPCEnum.NpcID> GetJoinedNpcIDList
    {
        get
        {
            // Each getter builds a new list containing only the joined participants.
            return participantNpcList.Where(x => x.status).Select(x => x.npc.GetNpcID).ToList<NPCEnum.NpcID>();
        }
    }

    public List<NPC> GetJoinedNpcList
    {
        get
        {
            return participantNpcList.Where(x => x.status).Select(x => x.npc).ToList();
        }
    }

    public ChemistDialogRoomEnum.ChemistDialogRoomID GetDialogRoomID
    {
        get
        {
            return npcDialogRoomID;
        }
    }

    #endregion
}
