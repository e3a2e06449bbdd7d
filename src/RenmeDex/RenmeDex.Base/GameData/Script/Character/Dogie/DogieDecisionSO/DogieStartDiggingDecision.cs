/*
 * Returns true once the dog is within range of nextDogieDestination.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Digging")]
public class DogieStartDiggingDecision : DogieDecision
{
    public float range = 40f;
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfStopMound(controller);
    }

    private bool CheckIfStopMound(DogieStateController controller)
    {
        float tempRange = (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination));
        // The comparison is strict and in 2D only; at the default range of 40, a dog 39.9 away
        // yields true and one 40 away yields false.
        if (tempRange < range)
        {
            return true;
        }
        return false;
    }
}
