using GlobalEnum;
using UnityEngine;
using UnityEngine.Serialization;

/* Handle dogie interact with MC */
public class DogieInteract : MonoBehaviour, IInteractiveObject 
{
    [SerializeField]
    private GameObject extraInfo;
    
    [SerializeField]
    private InteractionEnum.InteractionID interactionID;
    
    private bool isActive;  

    //using get dogie to play with Dogie
    public void Interact(MainCharacter chara)
    {
        // Only player characters open the dog interaction; other characters are ignored.
        if (chara is PlayerCharacter)
        {
            DogieManager.Instance.ENTER_INTERACTION();

            UIManager.DOG_INTERACTION_UI.Call(true);
        }
    }

    //if it's active show heart if not let it be off
    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            // extraInfo is optional. When it is null, isActive still tracks the selection.
            if (extraInfo != null)
            {
                extraInfo.SetActive(true);
            }

            isActive = true;
        }
        else
        {
            if (extraInfo != null)
            {
                extraInfo.SetActive(false);
            }

            isActive = false;
        }
    }

    //function when collider 2d
    public virtual void OnTriggerEnter()
    {
    }
    
    //function when collider 2d
    public virtual void OnTriggerExit()
    {
    }
    
    public bool IsInteractable()
    {
        // Always interactable, so selection state never blocks Interact.
        return true;
    }

    public string GetInteractionID()
    {
        // The ID is the enum member's name, not its numeric value.
        return this.interactionID.ToString();
    }

    public string GetName()
    {
        return base.name;
    }
}
