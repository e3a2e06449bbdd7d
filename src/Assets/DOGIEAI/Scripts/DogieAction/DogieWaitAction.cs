/*
 * Makes the dog wait for the main character. On entry it stores the character's current position
 * as the destination and ends the chase. The dog then idles for 5 seconds, plays SitStart for that
 * clip's length, and then requests Bark every frame until the state changes.
 */
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Wait")]
public class DogieWaitAction : DogieAction
{
    private float waitingTimeBeforeBark;
    private float currentStartSitTime;
    private float maxStartSitTime;

    public override void OnEnterAction(DogieStateController controller)
    {
        // This position is taken once on entry and is not updated while waiting.
        controller.dogieManager.nextDogieDestination = controller.dogieManager.mainCharacter.transform.position;
        controller.dogieManager.isChasing = false;
        
        waitingTimeBeforeBark = 0;
        
        // Both timers are reset on every entry. The sit-start limit comes from the clip data.
        currentStartSitTime = 0;
        DogieAnimationData getTotalSitStart = controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_SitStart);
        maxStartSitTime = getTotalSitStart.animationDuration;
    }

    public override void DogieAct(DogieStateController controller)
    {
        WaitingMC(controller);
    }

    private void WaitingMC(DogieStateController controller)
    {
        // At 60 fps this is about 300 frames of idle before the sit and bark phase begins.
        if (waitingTimeBeforeBark >= 5)
        {
            if (currentStartSitTime >= maxStartSitTime)
            {
                // Only the Bark animation is requested here. No bark sound is played in this
                // action.
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Bark);
            }
            else
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitStart);
                currentStartSitTime += Time.deltaTime;
            }
        }
        else
        {
            waitingTimeBeforeBark += Time.deltaTime;
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Idle);
        }
    }
}
