/*
 * Returns true when DogieManager's findingNPC is set and the controller is in the NORMAL state;
 * any other state keeps it false even while findingNPC is set.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Find NPC")]
public class DogieStartFindNPCDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfFindNPC(controller);
    }

    private bool CheckIfFindNPC(DogieStateController controller)
    {
        if(controller.dogieManager.findingNPC == true && controller.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL)
        {
            return true;
        }
        return false;
    }
}
