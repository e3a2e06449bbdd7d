/*
 * Ends a sit interaction when isSitInteract is clear or the dog is 100 or more from the point 40
 * above the main character.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Sit Interaction")]
public class DogieStopSitInteraction : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return DogieSitInteract(controller);
    }

    private bool DogieSitInteract(DogieStateController controller)
    {
        float range = (Vector2.Distance(controller.dogieManager.transform.position, controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0)));
        // The limit is 100 here, tighter than the 150 used for grooming and staying.
        if (controller.dogieManager.isSitInteract == false || range >= 100)
        {
            controller.dogieManager.isSitInteract = false;
            // The dog's collider is switched off as well as the flag.
            controller.dogieManager.dogieCollider.enabled = false;
            return true;
        }
        return false;
    }
}
