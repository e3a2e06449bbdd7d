/*
 * Passes dogieManager.isHide straight through, with no distance or timing check, so the transition
 * depends only on the code that sets the flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Is Hide")]
public class DogieIsHide : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return DogieStay(controller);
    }

    private bool DogieStay(DogieStateController controller)
    {
        return controller.dogieManager.isHide;
    }
}
