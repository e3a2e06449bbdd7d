/*
 * Returns true once DogieManager's isHide flag is clear; it changes no state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Hide")]
public class DogieStopHide : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
        
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return !controller.dogieManager.isHide;
    }

}
