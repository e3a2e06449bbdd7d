/*
 * Ends grooming when isGrooming is already clear or the dog is 150 or more from the point 40 above
 * the main character. In both cases the flag is cleared, so grooming cannot resume by itself.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Grooming")]
public class DogieStopGrooming : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
        
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return GroomingCheck(controller);
    }

    private bool GroomingCheck(DogieStateController controller)
    {
        float range = (Vector2.Distance(controller.dogieManager.transform.position, controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0)));
        if (controller.dogieManager.isGrooming == false || range >= 150)
        {
            controller.dogieManager.isGrooming = false;
            return true;
        }
        return false;
    }
}
