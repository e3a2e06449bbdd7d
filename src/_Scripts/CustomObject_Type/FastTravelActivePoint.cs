/*
 * Runs on player interaction: unlocks the fast-travel point whose FastTravelID matches this
 * GameObject's name, opens the world map UI and plays the configured UI sound.
 */
using UnityEngine;

public class FastTravelActivePoint : ChemistCustomObject, IInteractiveObject
{
    [SerializeField] AudioEnum.SFXID fastTravelUseSFX;
    [SerializeField] private GameObject extraInfo;
    /// <summary>
    /// Stored as a string. GetInteractionID returns it as is, while GetInteractionID2 parses it and
    /// falls back to NONE.
    /// </summary>
    [HideInInspector] public string interactionID;
    public InteractionEnum.InteractionID GetInteractionID2
    {
        get { return System.Enum.TryParse(interactionID, out InteractionEnum.InteractionID result) ? result : InteractionEnum.InteractionID.NONE; }
        set { interactionID = value.ToString(); }
    }

    public void Interact(MainCharacter chara)//interact with main character
    {
        if (chara is PlayerCharacter)
        {
            // If the object's name is not a FastTravelID, no point is unlocked, but the map still
            // opens and the sound still plays.
            if (System.Enum.TryParse(gameObject.name, out FastTravelEnum.FastTravelID _id))
                WorldMapManager.OPEN_FAST_TRAVEL_POINT(_id);

            UIManager.WORLD_MAP_UI.Call();
            Chemist_SFX.PLAY_SFX_UI(fastTravelUseSFX);
        }

    }

    public void SelectInteractible(bool selected)//select this object
    {
        if (selected)
        {
            // extraInfo is used without a null check here, so it has to be assigned.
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
        return interactionID;
    }

    public string GetName()
    {
        return name;
    }

    #endregion
}
