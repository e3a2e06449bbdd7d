/*
 * Returns true while DogieManager's isCharacterDeath flag is clear. It is the opposite test to
 * DogieStartCry and changes no state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Cry")]
public class DogieStopCry : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CharacterDeath(controller);
    }

    private bool CharacterDeath(DogieStateController controller)
    {
        if (controller.dogieManager.isCharacterDeath == false)
        {
            return true;
        }
        return false;
    }
}
