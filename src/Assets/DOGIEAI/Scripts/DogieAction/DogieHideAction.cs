/*
 * Keeps the dog still in its idle animation, facing dogieManager.stayDirection. Chase and
 * from-idle are cleared on entry, and the facing is set only there.
 */
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Hide")]
public class DogieHideAction : DogieAction
{
    public override void OnEnterAction(DogieStateController controller)
    {            
        controller.dogieManager.isChasing = false;
        controller.dogieManager.isFromIdle = false;
        
        controller.dogieManager.overrideDirection = true;
        controller.dogieManager.characterAnimation.SetDirection(controller.dogieManager.stayDirection);
    }

    public override void DogieAct(DogieStateController controller)
    {
        STAY(controller);
    }

    private void STAY(DogieStateController controller)
    {
        // Idle is requested every frame. The facing is not touched again after entry.
        controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Idle);
    }
}
