/*
 * Runs the dog's chase toward the main character as a ScriptableObject action of the dog state
 * controller. OnEnterAction stores the character's offset, sets the manager's chasing flags, aims
 * at the character's position plus that offset, and asks DogieAI for a path once. DogieAct then
 * runs ChasingMC every frame: it re-aims and re-paths every 0.5 seconds and, based on distance,
 * chooses walk or run animation and speed. The normal or hungry variant depends on the
 * controller's state. Its per-chase fields live on the asset, so every controller that uses the
 * same asset shares them.
 */
using UnityEngine;
using ATTACK_STATE = DOGIE_ENUM.DOGIE_STATE;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Chasing")]
public class DogieChasingAction : DogieAction
{
    private float currentDelay;
    private float totalDelay;
    private float distanceToWPTarget;
    private float distanceToMC;
    /// <summary>
    /// Not cleared in OnEnterAction, so the time left over from an earlier chase counts toward the
    /// first re-path.
    /// </summary>
    private float timeElapsed;
    Vector3 playerPos;
    /// <summary>
    /// Read once on entry and reused for every re-aim during the chase.
    /// </summary>
    Vector3 playerOffset;
    
    Vector3 dogiePos;
    DogieAI dogieAI;
    Vector2 nextDestination;

    float delayTired;
    float tDelayTired;

    bool stopMoving;
    bool fromRun;

    float tempSpeed;

    /// <summary>
    /// Below this distance from the aim point the dog walks; at or above it the dog runs.
    /// </summary>
    public float startWalkDistance;

    [Header("State Normal")]
    public float runNormalSpeed;
    public float walkNormalSpeed;
    public GlobalEnum.TypeAnimation runNormalAnimation;
    public GlobalEnum.TypeAnimation walkNormalAnimation;

    [Header("State Hungry")]
    public float runHungrySpeed;
    public float walkHungrySpeed;
    public GlobalEnum.TypeAnimation runHungryAnimation;
    public GlobalEnum.TypeAnimation walkHungryAnimation;

    public override void OnEnterAction(DogieStateController controller)
    {
        playerPos = controller.dogieManager.mainCharacter.transform.position;
        playerOffset = controller.dogieManager.mainCharacter.GetComponent<PlayerCharacter>().OffsetPosition;

        dogieAI = controller.gameObject.GetComponent<DogieAI>();
        dogiePos = controller.transform.position;

        delayTired = 1;
        tDelayTired = 0;

        stopMoving = false;
        fromRun = false;

        controller.dogieManager.isChasing = true;
        controller.dogieManager.isFromIdle = false;
        controller.dogieManager.findingNPC = false;

        // The manager's destination and the local copy must stay equal; both are also updated
        // together on each re-path.
        controller.dogieManager.nextDogieDestination = playerPos + playerOffset;
        nextDestination = controller.dogieManager.nextDogieDestination;
        
        dogieAI.UpdateDogiePathOnce(nextDestination);
        // Any state other than NORMAL uses the hungry run speed.
        dogieAI.speed = controller.STATE == ATTACK_STATE.NORMAL ? runNormalSpeed : runHungrySpeed;

        DogieAnimationData growlEndData = controller.dogieManager.characterAnimation.animationList.GetData(GlobalEnum.TypeAnimation.Dogie_GrowlEnd);
        // The growl-end animation length is stored together with a zeroed counter.
        totalDelay = growlEndData.animationDuration;
        currentDelay = 0;
    }

    public override void DogieAct(DogieStateController controller)
    {
        ChasingMC(controller);
    }

    private void ChasingMC(DogieStateController controller)
    {
        dogiePos = controller.transform.position;
        playerPos = controller.dogieManager.mainCharacter.transform.position;

        distanceToWPTarget = Vector2.Distance(dogiePos, nextDestination);
        // Distance is measured in 2D to the offset point the dog is aiming at, not to the
        // character's raw position.
        distanceToMC = Vector2.Distance(dogiePos, playerPos + playerOffset);

        timeElapsed += Time.deltaTime;
        // Re-pathing happens every 0.5 seconds rather than every frame; at 60 fps that is about
        // every 30 frames.
        if (timeElapsed >= 0.5f)
        {
            timeElapsed = 0;
            nextDestination = playerPos + playerOffset;
            controller.dogieManager.nextDogieDestination = nextDestination;
            dogieAI.UpdateDogiePathOnce(nextDestination);
        }

        if (distanceToMC < startWalkDistance)
        {
            if (controller.STATE == ATTACK_STATE.NORMAL)
            {
                // Speed changes only when PlayAnimation returns true, so animation and speed
                // switch together.
                if (controller.dogieManager.characterAnimation.PlayAnimation(walkNormalAnimation))
                    dogieAI.speed = walkNormalSpeed;
            }
            else
            {
                if (controller.dogieManager.characterAnimation.PlayAnimation(walkHungryAnimation))
                    dogieAI.speed = walkHungrySpeed;
            }
        }
        else
        {
            if (controller.STATE == ATTACK_STATE.NORMAL)
            {
                if (controller.dogieManager.characterAnimation.PlayAnimation(runNormalAnimation))
                    dogieAI.speed = runNormalSpeed;
            }
            else
            {
                if (controller.dogieManager.characterAnimation.PlayAnimation(runHungryAnimation))
                    dogieAI.speed = runHungrySpeed;
            }
        }
    }
    /// <summary>
    /// Turns the dog toward a point 40 units above the character along the larger axis; offsets of
    /// (-50, 20) give Left, and ties go horizontal.
    /// </summary>
    private void SetFirstDirection(DogieStateController controller)
    {
        float offsetX = controller.dogieManager.mainCharacter.transform.position.x - controller.transform.position.x;
        float offsetY = (controller.dogieManager.mainCharacter.transform.position.y + 40) - controller.transform.position.y;

        if (Mathf.Abs(offsetX) >= Mathf.Abs(offsetY))
        {
            if (offsetX < 0)
            {
                controller.dogieManager.characterAnimation.SetDirection(GlobalEnum.Direction.Left);
            }
            else
            {
                controller.dogieManager.characterAnimation.SetDirection(GlobalEnum.Direction.Right);
            }
        }
        else
        {
            if (offsetY < 0)
            {
                controller.dogieManager.characterAnimation.SetDirection(GlobalEnum.Direction.Bottom);
            }
            else
            {
                controller.dogieManager.characterAnimation.SetDirection(GlobalEnum.Direction.Top);
            }
        }
    }
}
