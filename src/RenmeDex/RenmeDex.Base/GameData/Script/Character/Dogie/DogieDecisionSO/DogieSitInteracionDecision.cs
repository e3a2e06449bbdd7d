/*
 * Returns true exactly while DogieManager's isSitInteract flag is set. It reads the flag only and
 * changes no state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Sit Interaction")]
public class DogieSitInteracionDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return DogieSitInteract(controller);
    }

    /// <summary>
    /// OnEnterDecision does nothing, so this result depends only on the current flag.
    /// </summary>
    private bool DogieSitInteract(DogieStateController controller)
    {
        if(controller.dogieManager.isSitInteract == true)
        {
            return true;
        }
        return false;
    }


}
