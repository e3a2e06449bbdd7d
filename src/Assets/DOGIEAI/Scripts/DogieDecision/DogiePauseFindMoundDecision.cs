/*
 * Returns true when the dog has run too far ahead: it is at least 200 units from the main
 * character, and the character is farther from the mound than the dog is.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Pause Find Mound")]
public class DogiePauseFindMoundDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfTooFar(controller);
    }

    private bool CheckIfTooFar(DogieStateController controller)
    {
        var getDistanceFromDogieToMC = Vector2.Distance(controller.transform.position, controller.dogieManager.mainCharacter.transform.position);
        var getDistanceFromMCToMound = Vector2.Distance(controller.dogieManager.mainCharacter.transform.position, controller.dogieManager.nextDogieDestination);
        var getDistanceFromDogieToMound = Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination);
        
        // For example, with the dog 250 from the character, the mound 100 from the dog and 300
        // from the character, this gives true. If the character were only 80 from the mound, it
        // would give false.
        if (getDistanceFromDogieToMC >= 200f && getDistanceFromMCToMound > getDistanceFromDogieToMound)
        {
            return true;
        }

        return false;
    }
}
