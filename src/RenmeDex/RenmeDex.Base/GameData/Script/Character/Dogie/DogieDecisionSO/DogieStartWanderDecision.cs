/*
 * Starts wandering once the main character has stood still for 10 seconds and the controller is
 * NORMAL.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Start Wander")]
public class DogieStartWanderDecision : DogieDecision
{
    /// <summary>
    /// These fields live on the asset, so every controller using the same asset shares them and the
    /// stand timer.
    /// </summary>
    public Vector2 currentMCPos;
    public Vector2 lastMCPos;
    public Vector2 destinationPos;
    public float standTime;

    public override void OnEnterDecision(DogieStateController controller)
    {
        standTime = 0f;
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfMCMoving(controller) && controller.STATE == DOGIE_ENUM.DOGIE_STATE.NORMAL;
    }

    private bool CheckIfMCMoving(DogieStateController controller)
    {

        // Sampled 40 units above the character, the same offset the other checks use.
        currentMCPos = controller.dogieManager.mainCharacter.transform.position + new Vector3(0, 40, 0);

        bool temp = false;
       
        // Any change in position, however small, resets the timer because the comparison is exact.
        if (currentMCPos == lastMCPos)
        {
            standTime += Time.deltaTime;
            // Each call adds Time.deltaTime; after 10 seconds of unmoved calls it returns true
            // once and starts counting again from 0.
            if (standTime >= 10f)
            {
                standTime = 0f;
                temp = true;
            }

        }
        else
        {
            standTime = 0f;
            temp = false;
        }

        lastMCPos = currentMCPos;
        return temp;
       
    }
}
