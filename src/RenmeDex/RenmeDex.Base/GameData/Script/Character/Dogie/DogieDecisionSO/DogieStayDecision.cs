/*
 * Returns true exactly while DogieManager's isStay flag is set. It changes no state, unlike
 * DogieStopStay, which clears the flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Stay")]
public class DogieStayDecision : DogieDecision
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
        if (controller.dogieManager.isStay == true)
        {
            return true;
        }
        return false;
    }
}
