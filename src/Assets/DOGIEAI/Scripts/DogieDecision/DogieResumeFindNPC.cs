/*
 * Returns true once the main character is within 100 units of the dog. Both raw transform
 * positions are used, with no offset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Resume Find NPC")]
public class DogieResumeFindNPC : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfMCArriving(controller);
    }

    private bool CheckIfMCArriving(DogieStateController controller)
    {
        if (Vector2.Distance(controller.transform.position, controller.dogieManager.mainCharacter.transform.position) <= 100f)
        {
            return true;
        }

        return false;
    }
}
