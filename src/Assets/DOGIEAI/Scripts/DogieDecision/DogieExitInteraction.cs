/*
 * Returns true whenever dogieManager.inInteractionMenu is clear. It is the exact opposite of
 * DogieEnterInteraction, so for any value of the flag exactly one of the two is true.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Exit Interaction")]
public class DogieExitInteraction : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return DOGIE_EXIT_INTERACTION(controller);
    }

    private bool DOGIE_EXIT_INTERACTION(DogieStateController controller)
    {
        if (!controller.dogieManager.inInteractionMenu)
        {
            return true;
        }

        return false;
    }
}
