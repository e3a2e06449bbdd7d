/*
 * Ends digging in two ways. When DogieManager has cleared isDigging, it removes the selected
 * mound's position from MoundManager. When the dog is more than 200 from the main character, it
 * stops the selected mound's digging and clears the flag itself.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Digging")]
public class DogieStopDiggingDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfStopDigging(controller);
    }

    private bool CheckIfStopDigging(DogieStateController controller)
    {
        float range = (Vector2.Distance(controller.transform.position, controller.dogieManager.mainCharacter.transform.position));

        // The isDigging test comes first, so the mound position is removed only when digging ended
        // by itself, not when distance cut it short.
        if (controller.dogieManager.isDigging == false)
        {
            MoundManager.Instance.RemovePosition(MoundManager.Instance.selectedMoundObject.transform.position);
            return true;
        }
        else if(range > 200f)
        {
            // Both branches use selectedMoundObject, so a mound must already be selected.
            MoundManager.Instance.selectedMoundObject.StopDigging();
            controller.dogieManager.isDigging = false;
            return true;
        }
        return false;
    }
}
