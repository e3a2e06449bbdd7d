/*
 * Pauses the NPC search while the main character lags behind.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Chemist Animal/DogieAI/DogieDecision/Pause Find NPC")]
public class DogieWaitDecision : DogieDecision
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
        // NPCTarget must be set; the character's distance is measured to the NPC, but the dog's to
        // nextDogieDestination.
        float mcDistanceFromTarget = (Vector2.Distance(controller.dogieManager.mainCharacter.transform.position, controller.dogieManager.NPCTarget.transform.position));
        float distanceOfDogie = (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination));
        // For example, a dog 250 from the character and 80 from its destination, with the
        // character 120 from the NPC, yields true.
        if (dogieDistanceFromMC >= 200f && mcDistanceFromTarget > distanceOfDogie)
        {
            return true;
        }
        return false;
    }
}
