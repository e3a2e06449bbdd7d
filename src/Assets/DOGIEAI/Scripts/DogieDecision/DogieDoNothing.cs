/*
 * Despite its name, deciding has side effects. When the dog comes within 40 units of
 * nextDogieDestination, it clears findingNPC, calls DOGIE_STAY with SitIdle facing Bottom at its
 * current spot, hides the tracking icon, clears NPCTarget and returns true. Farther away it
 * returns false and changes nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Do Nothing")]
public class DogieDoNothing : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return DogieStay(controller);
    }

    private bool DogieStay(DogieStateController controller)
    {
        if (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination) <=
            40f)
        {
            controller.dogieManager.findingNPC = false;
            controller.dogieManager.DOGIE_STAY(GlobalEnum.TypeAnimation.Dogie_SitIdle, GlobalEnum.Direction.Bottom, controller.transform.position);

            controller.dogieManager.GetDogTrackingIcon.active = false;
            // DogieFindNPCAction reads NPCTarget through GetComponent, so that action needs a new
            // target before it runs again.
            controller.dogieManager.NPCTarget = null;
            
            return true;
        }

        return false;
    }
}
