/*
 * Interactive object that shows extraInfo while selected and opens the badge info UI when a player
 * character interacts; other MainCharacter types get no response.
 */
using UnityEngine;

public class BadgeInfoObject : ChemistCustomObject,IInteractiveObject
{
    [SerializeField] private GameObject extraInfo;

    [SerializeField] private InteractionEnum.InteractionID interactionID;

    #region Interactible Object
    public void Interact(MainCharacter chara)
    {
        if(chara is PlayerCharacter)
        {
            UIManager.BADGE_INFO_UI.Call(true);
        }
    }
    public string GetInteractionID()
    {
        // The enum member's name is returned as the ID string.
        return this.interactionID.ToString();
    }
    public string GetName()
    {
        // The Unity object name of this component's GameObject.
        return this.name;
    }
    public bool IsInteractable()
    {
        return true;
    }
    public void SelectInteractible(bool selected)
    {
        if(selected)
        {
            this.extraInfo.SetActive(true);
        }
        else
        {
            this.extraInfo.SetActive(false);
        }
    }
    #endregion Interactible Object
}
