/*
 * Returns true for as long as dogieManager.inInteractionMenu is set. It keeps no state of its own,
 * and entering the decision does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Enter Interaction")]
public class DogieEnterInteraction : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return DOGIE_ENTER_INTERACTION(controller);
    }

    private bool DOGIE_ENTER_INTERACTION(DogieStateController controller)
    {
        if (controller.dogieManager.inInteractionMenu)
        {
            return true;
        }

        return false;
    }
}
