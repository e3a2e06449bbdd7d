/*
 * Lets the player start fishing at a spot. Interact routes through the fishing tutorial when it is
 * active and otherwise goes straight to SetSpot, which hands the spot to the FishingController and
 * switches control to fishing. Selection toggles the optional info object and records this object
 * as the controller's selected interactable. IsInteractable needs at least one unlocked key item
 * and at least one of the spot's bait in the inventory.
 */
using UnityEngine;

public class FishingInteractable : MonoBehaviour, IInteractiveObject
{
    [SerializeField] private FishingController manager;
    [SerializeField] private FishingSpot spot;
    [SerializeField] private GameObject extraInfo;
    [SerializeField] private InteractionEnum.InteractionID interactionID;

    public void Interact(MainCharacter chara)
    {
        if (chara is PlayerCharacter)
        {
            if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.FISHING_MINI) == TutorialEnum.TutorialState.ACTIVE)
            {
                TutorialUI _tu = UIManager.TUTORIAL_UI;
                _tu.Call(TutorialEnum.TutorialID.FISHING_MINI);
                // The spot is entered only after the tutorial UI is removed, through its OnRemove
                // callback.
                _tu.OnRemove = SetSpot;
            }
            else
            {
                SetSpot(null, null);
            }
        }
    }

    /// <summary>
    /// Signature matches the OnRemove handler; the arguments are ignored, so the direct call passes
    /// nulls.
    /// </summary>
    private void SetSpot(object s, System.EventArgs e)
    {
        this.manager.SetSpot(this.spot);
        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.FISHING);
        this.spot.EnableSpot();
        if (this.extraInfo != null) this.extraInfo.SetActive(false);
    }

    public void SelectInteractible(bool selected)
    {
        if (selected)
        {
            if (this.extraInfo != null) this.extraInfo.SetActive(true);
            this.manager.SelectedInteractable = this;
        }
        else
        {
            if (this.extraInfo != null) this.extraInfo.SetActive(false);
            this.manager.SelectedInteractable = null;
        }
    }

    public void OnTriggerEnter() { }

    public void OnTriggerExit() { }

    public bool IsInteractable()
    {
        // Stays false when ReqKeyItems is empty, so a spot without key items is never
        // interactable.
        bool flag = false;

        for (int i = 0; i < this.spot.ReqKeyItems.Count; i++)
        {
            if (!ItemDataManager.GET_ITEM_LOCK_STATE(this.spot.ReqKeyItems[i].GetItemID))
            {
                flag = true;
                break;
            }
        }

        return flag && PlayerData.GetTotalItem(this.spot.ReqBait.GetItemID) > 0;
    }

    public string GetInteractionID() => interactionID.ToString();
    public string GetName() => this.name;
}
