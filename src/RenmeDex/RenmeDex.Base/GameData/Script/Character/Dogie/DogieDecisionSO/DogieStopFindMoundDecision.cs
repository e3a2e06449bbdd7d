/*
 * Returns true when the dog is 200 or more from the main character and also closer to
 * nextDogieDestination than the character is.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Find Mound")]
public class DogieStopFindMoundDecision : DogieDecision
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
        float dogieDistanceFromMC = (Vector2.Distance(controller.transform.position, controller.dogieManager.mainCharacter.transform.position));
        float mcDistanceFromTarget = (Vector2.Distance(controller.dogieManager.mainCharacter.transform.position, controller.dogieManager.nextDogieDestination));
        float dogieDistanceFromTarget = (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination));
        // Both conditions must hold. For example, a dog 250 from the character and 100 from the
        // target, with the character 300 from the target, yields true.
        if (dogieDistanceFromMC >= 200f && mcDistanceFromTarget > dogieDistanceFromTarget)
        {
            return true;
        }
        return false;
    }
}
