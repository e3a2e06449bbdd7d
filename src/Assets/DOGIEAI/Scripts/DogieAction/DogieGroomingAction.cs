/*
 * Plays the grooming animation for a fixed 2.86 seconds of frame time, then clears
 * dogieManager.isGrooming. The timer goes back to zero each time OnEnterAction runs.
 */
using UnityEngine;
using GlobalEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Grooming")]
public class DogieGroomingAction : DogieAction
{
    private float currentTime;
    private float maxTime;

    public override void OnEnterAction(DogieStateController controller)
    {
        currentTime = 0;
        maxTime = 2.86f;
        controller.dogieManager.isFromIdle = false;
    }

    public override void DogieAct(DogieStateController controller)
    {
        DogieGrooming(controller);
    }

    private void DogieGrooming(DogieStateController controller)
    {
        // Once the time is used up, the animation is no longer requested, and isGrooming is
        // cleared again on every later frame until the state changes.
        if (currentTime >= maxTime)
        {
            controller.dogieManager.isGrooming = false;
        }
        else
        {
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Grooming);
            currentTime += Time.deltaTime;
        }
    }
}
