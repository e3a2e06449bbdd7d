/*
 * Decides when the dog stops heading for the save point: it returns true, clearing
 * isGoingToSavePoint, once the main character is no longer attacking.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Not Battling")]
public class DogieSaveDecision : DogieDecision
{
    public override void OnEnterDecision(DogieStateController controller)
    {
    }
    public override bool DogieDecide(DogieStateController controller)
    {
        return CheckIfMCBattle(controller);
    }

    private bool CheckIfMCBattle(DogieStateController controller)
    {
        float range = (Vector2.Distance(controller.gameObject.transform.position, controller.dogieManager.mainCharacter.transform.position));
        // Distance also ends it; a character still attacking at 150 or more away yields true,
        // while one at 149 yields false.
        if(!controller.dogieManager.MCisAttacking || range >= 150)
        {
            controller.dogieManager.isGoingToSavePoint = false;
            return true;
        }
        return false;
    }
}
