/*
 * Ends staying when isStay is clear, the dog is 150 or more from the point 40 above the main
 * character, or stayDuration has run down to 0.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Stay")]
public class DogieStopStay : DogieDecision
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
        float range = (Vector2.Distance(controller.dogieManager.transform.position, controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0)));
        if (controller.dogieManager.isStay == false || range >= 150 || controller.dogieManager.stayDuration <= 0f)
        {
            // Clearing the flag keeps DogieStayDecision from re-entering the stay until it is set
            // again.
            controller.dogieManager.isStay = false;
            return true;
        }
        return false;
    }
}
