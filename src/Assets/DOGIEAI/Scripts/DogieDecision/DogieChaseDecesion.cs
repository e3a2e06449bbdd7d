/*
 * Returns true when the dog is at least chaseDistance (30 by default) from a point 40 units above
 * the main character. For example, a dog 50 units from that point gives true. Entering this
 * decision does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Chase")]
public class DogieChaseDecision : DogieDecision
{
    public float chaseDistance = 30f;

    public override void OnEnterDecision(DogieStateController controller)
    {
            
    }

    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckDistance(controller);
    }
    
    private bool CheckDistance(DogieStateController controller)
    {
        if (Vector2.Distance(controller.gameObject.transform.position, controller.dogieManager.mainCharacter.transform.position + new Vector3(0f,40f,0f)) >= chaseDistance)
        {
            return true;
        }

        return false;
    }
}
