/*
 * Ends wandering once the main character has moved more than 30 from where it stood when the
 * decision was entered.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Stop Wander")]
public class DogieStopWanderDecision : DogieDecision
{
    /// <summary>
    /// Fields on the asset, so controllers sharing this asset also share the start position.
    /// </summary>
    public Vector2 currentMCPos;
    public Vector2 lastMCPos;
    public Vector2 startMCPos;
    public bool isMoving;

    public override void OnEnterDecision(DogieStateController controller)
    {
        isMoving = false;
        // Captured once on entry; later calls always measure against this point, not against the
        // previous call.
        startMCPos = controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0);
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfMCMoving(controller);
    }

    private bool CheckIfMCMoving(DogieStateController controller)
    {
        currentMCPos = controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0);

        // For example, a move from (0, 40) to (31, 40) is 31 away and yields true; returning
        // within 30 yields false again.
        if(Vector2.Distance(currentMCPos, startMCPos) > 30f)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
        // Recorded only; nothing here reads it back.
        lastMCPos = currentMCPos;

        return isMoving;
    }

}
