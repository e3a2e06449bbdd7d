/*
 * Idle state. On entry, a dog that was chasing is turned to DogieAI.previousDirection and its
 * chase flag is cleared. isFromIdle is always raised. Each frame plays normalIdle when STATE is
 * NORMAL and hungryIdle in any other state. Both clips are set on the asset.
 */
using UnityEngine;
using GlobalEnum;
using DOGIE_ENUM;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Idle")]
public class DogieIdleAction : DogieAction
{
    /// <summary>
    /// Both fields are assigned on the asset rather than in code. Which one plays depends only on
    /// STATE.
    /// </summary>
    public TypeAnimation normalIdle;
    public TypeAnimation hungryIdle;

    public override void OnEnterAction(DogieStateController controller)
    {
        DogieAnimationData animationIntro = controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_CryStart);

        controller.dogieManager.overrideDirection = true;
        
        if (controller.dogieManager.isChasing)
        {
            
            controller.dogieManager.characterAnimation.SetDirection(controller.dogieManager.GetComponent<DogieAI>().previousDirection);
            controller.dogieManager.isChasing = false;
        }

        // DogieInteractAction reads this flag to play the sit-start sequence once when the
        // interaction follows idle.
        controller.dogieManager.isFromIdle = true;
    }

    public override void DogieAct(DogieStateController controller)
    {
        DogieIdle(controller);
    }

    private void DogieIdle(DogieStateController controller)
    {
        if (controller.STATE == DOGIE_STATE.NORMAL)
        {
            controller.dogieManager.characterAnimation.PlayAnimation(normalIdle);
        }
        else
        {
            controller.dogieManager.characterAnimation.PlayAnimation(hungryIdle);
        }
    }
}
