/*
 * Animates the dog while the interaction menu is open. Nothing happens while
 * DogieManager.Instance.isFeeding is set. isFromInteraction takes priority and plays a walk clip
 * that depends on STATE. If only isFromIdle is set, a NORMAL dog plays SitStart for the clip's
 * length and then SitIdle, and any other state goes straight to CryIdle. In both cases isFromIdle
 * is then cleared, so that path runs only once.
 */
using UnityEngine;
using GlobalEnum;
using DOGIE_ENUM;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Interaction")]
public class DogieInteractAction : DogieAction
{
    private float deltaX;
    private float deltaY;
    private float currentSitStart = 0;
    private float totalSitStart;

    public override void OnEnterAction(DogieStateController controller)
    {
        controller.dogieManager.overrideDirection = true;

        // Offsets from the main character, with y measured from a point 40 units above its
        // position.
        deltaX = controller.transform.position.x - controller.dogieManager.mainCharacter.transform.position.x;
        deltaY = controller.transform.position.y -
                                         (controller.dogieManager.mainCharacter.transform.position.y + 40);

        DogieAnimationData getTotalSitStart =
            controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_SitStart);
        // The SitStart length is read on every entry and its timer is reset, so each
        // idle-to-interaction switch plays the full sit-start clip.
        totalSitStart = getTotalSitStart.animationDuration;
        currentSitStart = 0;
    }

    public override void DogieAct(DogieStateController controller)
    {
        INTERACTION_MENU(controller);
    }

    private void INTERACTION_MENU(DogieStateController controller)
    {
        // Leaves whatever animation is already playing until feeding ends.
        if (DogieManager.Instance.isFeeding)
        {
            return;
        }
        
        if(controller.dogieManager.isFromInteraction)
        {
            if (controller.STATE == DOGIE_STATE.NORMAL)
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Walk);
            }
            else
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_WalkHungry);
            }
        }
        else if(controller.dogieManager.isFromIdle)
        {
            if(controller.STATE == DOGIE_STATE.NORMAL)
            {
                if (currentSitStart >= totalSitStart)
                {
                    controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitIdle);
                    // After the flag is cleared, later frames match neither branch, so SitIdle
                    // stays as the last animation requested.
                    controller.dogieManager.isFromIdle = false;
                }
                else
                {
                    currentSitStart += Time.deltaTime;
                    controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitStart);
                }
            }
            else
            {
                // Dogs that are not in NORMAL state skip the sit intro entirely.
                controller.dogieManager.isFromIdle = false;
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_CryIdle);
            }
        }
    }
}
