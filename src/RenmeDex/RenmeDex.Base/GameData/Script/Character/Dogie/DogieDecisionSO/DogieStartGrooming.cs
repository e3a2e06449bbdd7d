/*
 * Returns true exactly while DogieManager's isGrooming flag is set. DogieStopGrooming clears the
 * same flag.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Grooming")]
public class DogieStartGrooming : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
        
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return GroomingCheck(controller);
    }

    private bool GroomingCheck(DogieStateController controller)
    {
        if(controller.dogieManager.isGrooming == true)
        {
            return true;
        }
        return false;
    }
}
