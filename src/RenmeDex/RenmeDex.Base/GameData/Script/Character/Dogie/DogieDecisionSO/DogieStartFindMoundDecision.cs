/*
 * Chooses a mound near the main character as the dog's next destination. It returns true when one
 * is found, and never while the dog is digging, has dog FP below 1, or is HUNGRY.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/DogieDecision/Find Mound")]
public class DogieStartFindMoundDecision : DogieDecision
{

    public float limitRange = 50f;

    public override void OnEnterDecision(DogieStateController controller)
    {

    }
    public override bool DogieDecide(DogieStateController controller)
    {
        // These gates come before any distance test, so no mound is chosen or selected when they
        // fail.
        if (PlayerData.GET_DOGIE_FP < 1 || controller.STATE == DOGIE_ENUM.DOGIE_STATE.HUNGRY)
        {
            return false;
        }
        else
        {
            return CheckIfFindMound(controller);
        }
    }

    private bool CheckIfFindMound(DogieStateController controller)
    {
        if(controller.dogieManager.isDigging == true)
        {
            return false;
        }

        List<Vector3> listPosition = MoundManager.Instance.GetPositionByRegion();
        float range = 0f;
        // Mounds are tested in list order and the first one within limitRange of the main
        // character wins, even if a later one is closer.
        for(int i = 0; i < listPosition.Count; i++)
        {
            range = (Vector2.Distance(listPosition[i], controller.dogieManager.mainCharacter.transform.position));
            if(range < limitRange)
            {
                // The destination and the MoundManager selection change only when the chosen mound
                // differs, so repeated calls for the same mound do not reselect it.
                if(controller.dogieManager.nextDogieDestination != (Vector2)listPosition[i])
                {
                    controller.dogieManager.nextDogieDestination = (Vector2)listPosition[i];
                    MoundManager.Instance.SetSelectedMound(listPosition[i]);
                }
                return true;
            }
        }
        return false;
    }

}
