/*
 * Sends the dog to the spot stored in nextDogieDestination at a raised speed, then makes it face
 * the main character and growl once it is within 3 units. OnEnterAction raises the chase flags,
 * asks DogieAI for one path, sets the speed, reads the growl-start clip length and spawns a
 * noticing emoticon over the dog. After that DogieAct runs GoToMound every frame. The delay and
 * flag fields are reset on entry. The growl cycle counter is not reset there, so it carries its
 * value from earlier runs.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using GlobalEnum;
using AudioEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Go To Mound")]
public class DogieFindMoundAction : DogieAction
{
    private int SavePointIndex;
    private float currentDelay = 0;
    private float totalDelay;
    /// <summary>
    /// Length in seconds of one growl cycle. currentGrowlSoundDuration counts up to it, then drops
    /// back to zero.
    /// </summary>
    private float totalGrowlSoundDuration;
    private float currentGrowlSoundDuration;
    private bool canUpdatePath;
    private bool canPlayGrowlSound;
    private float customSpeed = 150f;
    private float extraSpeed;

    public override void OnEnterAction(DogieStateController controller)
    {
        controller.dogieManager.isChasing = true; 

        controller.gameObject.GetComponent<DogieAI>().UpdateDogiePathOnce(controller.dogieManager.nextDogieDestination);

        extraSpeed = 20f;
        // The speed is customSpeed raised by extraSpeed percent: 150 + 150 * (20 / 100) = 180.
        controller.gameObject.GetComponent<DogieAI>().speed = customSpeed + customSpeed * (extraSpeed / 100f);
        
        controller.dogieManager.isFromIdle = false;

        // The growl-start clip length sets how long the intro plays before the loop switches to
        // growl idle.
        DogieAnimationData getTotalDelay = controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_GrowlStart);
        totalDelay = getTotalDelay.animationDuration;
        currentDelay = 0;

        // Fixed cycle length of 4.75 seconds. It is not read from any clip data.
        totalGrowlSoundDuration = 4.75f;

        canUpdatePath = false;
        canPlayGrowlSound = true;
        
        BattleController.Instance.emoticonPoolingController.Spawn(EmoticonIDEnum.NOTICING,
            controller.dogieManager.transform, new Vector3(10f,40f,0f),1,false);
    }

    public override void DogieAct(DogieStateController controller)
    {
        GoToMound(controller);
    }

    private void GoToMound(DogieStateController controller)
    {
        // A distance of 3 units or less counts as arrived. Beyond that the dog keeps running.
        if (Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination) <= 3f)
        {
            // canUpdatePath is only raised here, at the target. So a fresh path is asked for only
            // after the dog has reached the spot once and then ended up more than 3 units away.
            canUpdatePath = true;
            controller.dogieManager.isChasing = false;
            controller.dogieManager.isGoingToSavePoint = false;
            controller.dogieManager.overrideDirection = true;

            // A positive x difference means the main character is to the right. A difference of
            // zero or less picks Left.
            float getMCRightX = controller.dogieManager.mainCharacter.transform.position.x - controller.transform.position.x;
            var mcPosition = controller.dogieManager.mainCharacter.transform.position;
            var dogiePosition = controller.transform.position;

            if (getMCRightX > 0f)
            {
                controller.dogieManager.characterAnimation.SetDirection(Direction.Right);
            }
            else
            {
                controller.dogieManager.characterAnimation.SetDirection(Direction.Left);
            }

            // Growl start plays until currentDelay adds up to the clip length, then growl idle
            // plays every frame after that.
            if (currentDelay >= totalDelay)
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_GrowlIdle);

                // When the counter reaches 4.75 it is reset and canPlayGrowlSound is raised again.
                // On every other frame the counter grows and the flag is cleared.
                if (currentGrowlSoundDuration >= totalGrowlSoundDuration)
                {
                    currentGrowlSoundDuration = 0;
                    canPlayGrowlSound = true;
                }
                else
                {
                    currentGrowlSoundDuration += Time.deltaTime;

                    if (canPlayGrowlSound)
                    {
                        canPlayGrowlSound = false;
                    }
                }
            }
            else
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_GrowlStart);
                currentDelay += Time.deltaTime;
            }
        }
        else
        {
            // Only one path request is made per departure from the target, because the flag is
            // lowered straight away.
            if (canUpdatePath)
            {
                controller.gameObject.GetComponent<DogieAI>().UpdateDogiePathOnce(
                    controller.dogieManager.nextDogieDestination);
                canUpdatePath = false;
            }
            
            // The speed is applied again on every moving frame, so a change made elsewhere is
            // overwritten while this action runs.
            controller.gameObject.GetComponent<DogieAI>().speed = customSpeed + customSpeed * (extraSpeed / 100f);
            controller.dogieManager.isChasing = true;
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Run);
        }
    }
}
