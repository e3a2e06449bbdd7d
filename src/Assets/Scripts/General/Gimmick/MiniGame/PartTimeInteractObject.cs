using System;
using UnityEngine;

//The place of a part time job : the player confirms the job, plays its mini game and gets the pay
public class PartTimeInteractObject : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;
    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    [SerializeField] MiniGameEnum.MiniGameID miniGameID;
    [SerializeField] PartTimeObject partTimeObject;//given to the mini game when it starts

    #region Interactive Functional
    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            UIManager.PART_TIME_CONFIRMATION.OnRemove = OnConfirmationRemove;
            UIManager.PART_TIME_CONFIRMATION.Call(miniGameID);
        }
    }

    private void OnConfirmationRemove(object s, EventArgs e)
    {
        if (!UIManager.PART_TIME_CONFIRMATION.confirmInput) return;

        PartTimeGame partTimeGame = GetPartTimeGame;
        partTimeGame.OnPartTimeComplete = OnPartTimeComplete;
        partTimeGame.Call(partTimeObject);
    }

    //The mini game is over : back to the game, and the part time's progress event if one is due
    private void OnPartTimeComplete(object s, EventArgs e)
    {
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
        UIManager.GAME_HUD.ForceShow();

        ChemistEventEnum.ChemistEventID eventID = (ChemistEventEnum.ChemistEventID)s;
        if (eventID != ChemistEventEnum.ChemistEventID.NONE)
        {
            ChemistEventManager.PLAY_EVENT(eventID);
        }
    }

    private PartTimeGame GetPartTimeGame
    {
        get
        {
            switch (miniGameID)
            {
                case MiniGameEnum.MiniGameID.SEPARATE: return UIManager.SEPARATE_GAME;
                case MiniGameEnum.MiniGameID.SEQUENCE: return UIManager.SEQUENCE_GAME;
                default: return UIManager.MASH_GAME;
            }
        }
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            extraInfo.SetActive(true);
            isActive = true;
        }
        else
        {
            extraInfo.SetActive(false);
            isActive = false;
        }
    }
    #endregion
    #region Interface Implementations

    public bool IsInteractable()
    {
        return true;
    }

    public string GetInteractionID()
    {
        return interactionID.ToString();
    }

    public string GetName()
    {
        return name;
    }

    #endregion
}
