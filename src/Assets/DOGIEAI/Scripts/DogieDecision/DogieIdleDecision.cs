/*
 * Returns true when the dog is within a radius of PlayerCharacter.Instance.POSITION. The radius is
 * normalDistance (10) in NORMAL state and hungryDistance (5) in any other state.
 */
using DOGIE_ENUM;
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Idle")]
public class DogieIdleDecision : DogieDecision
{
    public float normalDistance = 10f; 
    public float hungryDistance = 5f;

    public override void OnEnterDecision(DogieStateController controller)
    {
            
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckDistance(controller);
    }

    private bool CheckDistance(DogieStateController controller)
    {
        // For example, a distance of 7 gives true in NORMAL state and false when hungry.
        if (Vector2.Distance(controller.gameObject.transform.position, PlayerCharacter.Instance.POSITION) <= (controller.STATE == DOGIE_STATE.NORMAL ? normalDistance : hungryDistance))
        {
            return true;
        }

        return false;
    }
}
