/*
 * Makes the dog sit facing down. Each frame it plays SitIdle and lowers dogieManager.stayDuration
 * from the 5 seconds set on entry. What happens when it reaches zero is decided outside this
 * action. While findingNPC is set and the dog is within 50 units of nextDogieDestination, the
 * tracking icon is hidden.
 */
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Stay")]
public class DogieStayAction : DogieAction
{
    private float stayDuration;

    public override void OnEnterAction(DogieStateController controller)
    {            
        controller.dogieManager.isChasing = false;
        controller.dogieManager.isFromIdle = false;
        
        controller.dogieManager.overrideDirection = true;
        controller.dogieManager.characterAnimation.SetDirection(Direction.Bottom);

        // The countdown is stored on the manager, not in this action's own stayDuration field.
        controller.dogieManager.stayDuration = 5f;
    }

    public override void DogieAct(DogieStateController controller)
    {
        STAY(controller);
    }

    private void STAY(DogieStateController controller)
    {
        float distance = Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination);
        DogieManager dogieManager = controller.dogieManager;

        // Clearing findingNPC here means the icon is hidden only once per search.
        if (distance < 50f && controller.dogieManager.findingNPC)
        {
            dogieManager.GetDogTrackingIcon.active = false;
            controller.dogieManager.findingNPC = false;
        }
        
        controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitIdle);
        
        // The countdown keeps dropping below zero if nothing ends the state.
        controller.dogieManager.stayDuration -= Time.deltaTime;
    }
}
