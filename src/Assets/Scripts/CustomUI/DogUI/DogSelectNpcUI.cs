/*
 * Lets the player pick an NPC for the dog to track. The first Call wires the buttons in the
 * layout's NPC order, and every Call refreshes the names. NPCs not yet introduced show question
 * marks, and sick or away NPCs show a marker. Hovering a row tells the dog which NPC to preview.
 * Executing a row starts the search only for NPCs who are met, healthy and present. The player's
 * interactible is disabled in Call and restored in Remove.
 */
using System;
using UnityEngine;
using TMPro;
using Cinemachine;

public class DogSelectNpcUI : ChemistCustomUI
{
    private const int NPC_SELECT = 0;

    private DogSelectNpcLayout selectNpcLayout;
    private PlayerCharacter player;
    private DogieManager dogie;

    public EventHandler OnNpcSelected;

    [SerializeField]
    private CinemachineVirtualCamera cam1;
    [SerializeField]
    private CinemachineVirtualCamera cam2;

    /// <summary>
    /// Set once the buttons are wired, so Call skips SetDogSelectNpc afterwards.
    /// </summary>
    private bool init = false;

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);
        cam1.Follow = DogieManager.Instance.transform;
        cam2.Follow = DogieManager.Instance.transform;

        dogie = DogieManager.Instance;
        player = (PlayerCharacter)World.GET_PLAYER;

        if (!init)
        {
            SetDogSelectNpc();
        }

        RefreshDogSelectNpc();
        player.characterInteractible.SetActiveInteractible(false);
    }

    public void REJECT_TO_FIND_NPC()
    {
        DisableControl();
        DogieManager.Instance.REJECT_TO_FIND_NPC();
    }


    private void SetDogSelectNpc()
    {
        selectNpcLayout = (DogSelectNpcLayout)GetLayoutByID(NPC_SELECT);
        Vector3 _menuPosition = StaticParameter.VECTOR_ZERO;

        for (int i = 0 ; i < selectNpcLayout.row ; i ++)
        {
            // Buttons are cast to JournalListButton here and to SocialListButton in
            // RefreshDogSelectNpc, so the pooled buttons must fit both casts.
            JournalListButton _button = (JournalListButton) selectNpcLayout.GetButtonByPosition(0, i);
            NPCEnum.NpcID _npcID = selectNpcLayout.GetNpcID(i);
            _button.listID = i;
            _button.buttonTxt.text = NPCManager.GET_NPC_DATA(_npcID).GetNPCName;
            _button.OnButtonHovered = SelectNpcToFind;
            _button.OnButtonExecuted = FindNpc;
            _button.isNew = false;

            _menuPosition = _button.transform.localPosition;
            _menuPosition.z = -10;
            _button.transform.localPosition = _menuPosition;
            // Each row's z is set to -10 before its list position is recorded.
            _button.AssignButtonListPosition();

        }

        init = true;
    }

    private void RefreshDogSelectNpc()
    {
        NPCDatas _npcData;
        string _cannotInteractString = "????????";

        for (int i = 0 ; i < selectNpcLayout.row ; i ++)
        {
            SocialListButton _button = (SocialListButton)selectNpcLayout.GetButtonByPosition(0, i);
            _npcData = NPCManager.GET_NPC_DATA(selectNpcLayout.GetNpcID(i)); 
            bool _firstTalkedTo = _npcData.GetIntroState;
            // The placeholder is reset on each row, so one met NPC's name never carries over to
            // the next row.
            _cannotInteractString = "????????";

            if(_firstTalkedTo) _cannotInteractString = _npcData.GetNPCName;
            
            _button.buttonTxt.text = _cannotInteractString;
            // The marker shows when the NPC is either sick or away.
            _button.sickInfo.SetActive(_npcData.GetHealthData.isSick || _npcData.GetHealthData.isAway);
        }
    }

    private void SelectNpcToFind(object sender, EventArgs e)
    {
        JournalListButton _dogSelectNpcButton = (JournalListButton)sender;
        NPCEnum.NpcID _npcID = selectNpcLayout.GetNpcID(_dogSelectNpcButton.listID);
        NPCDatas _data = NPCManager.GET_NPC_DATA(_npcID);
        bool _firstTalkedTo = _data.GetIntroState;

        // Unmet NPCs are sent as NONE, while the sick and away flags still come from the real
        // data.
        if(!_firstTalkedTo) _npcID = NPCEnum.NpcID.NONE;

        dogie.DECIDE_NPC_TO_TRACK(_npcID, _data.GetHealthData.isSick, _data.GetHealthData.isAway);
    }

    private void FindNpc(object sender, EventArgs e)
    {
        JournalListButton _dogSelectNpcButton = (JournalListButton)sender;
        NPCEnum.NpcID _npcID = selectNpcLayout.GetNpcID(_dogSelectNpcButton.listID);
        NPCDatas _data = NPCManager.GET_NPC_DATA(_npcID);
        bool _firstTalkedTo = _data.GetIntroState;

        // Execute is ignored for sick, away or unmet NPCs, and the list stays open.
        if (_data.GetHealthData.isSick || _data.GetHealthData.isAway || !_firstTalkedTo) return;

        // Starts the search, ends the dog's interaction state, then closes the list.
        dogie.FIND_NPC(NPCManager.GET_NPC(_npcID));
        dogie.EXIT_INTERACTION();
        Remove();

    }

    public override void OnCircleButtonPress()
    {
        base.OnCircleButtonPress();
        // Cancelling clears the tracked NPC before ending the interaction.
        dogie.DECIDE_NPC_TO_TRACK(NPCEnum.NpcID.NONE, false, false);
        dogie.EXIT_INTERACTION();

    }

    protected override void Remove()
    {
        base.Remove();
        // player is set in Call, so Remove expects Call to have run first.
        player.characterInteractible.SetActiveInteractible(true);
    }
}
