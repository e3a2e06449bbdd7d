/*
 * Runs a screen transition when the player character interacts, and the transition's callback
 * opens the whack-a-mole minigame UI. Other character types are ignored. Selecting the object
 * toggles extraInfo and the inherited isActive flag, and the object always reports itself as
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeMachine : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;

    [SerializeField]
    InteractionEnum.InteractionID interactionID;

    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter)
        {
            // The minigame is opened from the callback handed to the transition, not directly from
            // this call.
            UIManager.TRANSITION.Call(() => PlayArcadeGame(), 0.2f, 0.2f, 0.5f);
        }
    }
    
    void PlayArcadeGame()
    {
        // Called only from the transition callback above.
        UIManager.WHACK_A_MOLE_GAME.Call();
    }

    public void SelectInteractible(bool selected)//select this object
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
