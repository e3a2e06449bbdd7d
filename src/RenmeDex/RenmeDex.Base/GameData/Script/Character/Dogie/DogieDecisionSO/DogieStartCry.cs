/*
 * Returns true while DogieManager reports isCharacterDeath. It only reads the flag, and
 * DogieStopCry tests the opposite value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Cry")]
public class DogieStartCry : DogieDecision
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
        if(controller.dogieManager.isCharacterDeath == true)
        {
            return true;
        }
        return false;
    }
}
