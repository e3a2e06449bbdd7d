/*
 * Ends the NPC search. It also hides the tracking icon when the dog is within 50 of
 * nextDogieDestination.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop FInd NPC")]
public class DogieStopFindNPCDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfStopNPC(controller);
    }

    private bool CheckIfStopNPC(DogieStateController controller)
    {
        float distanceOfDogie = (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination));
        float dogieDistanceFromMC = (Vector2.Distance(controller.transform.position, controller.dogieManager.mainCharacter.transform.position));
        float mcDistanceFromTarget = (Vector2.Distance(controller.dogieManager.mainCharacter.transform.position, controller.dogieManager.nextDogieDestination));
        DogieManager temp = controller.dogieManager;

        // The icon is hidden near the target even when the search goes on.
        if(distanceOfDogie < 50f && temp.GetDogTrackingIcon.active == true)
        {
            temp.GetDogTrackingIcon.active = false;
        }

        // The search ends when findingNPC is cleared, when a sit interaction starts, or when the
        // dog is more than 500 from the character and closer to the target than the character is.
        if (temp.findingNPC == false || temp.isSitInteract == true || (mcDistanceFromTarget > distanceOfDogie && dogieDistanceFromMC > 500f))
        {
            // Clearing findingNPC and NPCTarget together makes DogieStartFindNPCDecision return
            // false until findingNPC is set again.
            temp.findingNPC = false;
            temp.NPCTarget = null;
            temp.GetDogTrackingIcon.active = false;
            return true;
        }
        return false;
    }
}
