/*
 * Walks the dog between dogieManager.WanderPoints at speed 50, starting at point 0. Each arrival
 * starts a rest cycle. First the dog settles in Idle for about the SitStart clip's length. It then
 * waits a random 10 to 14 seconds, switching between idle and bark clips. After that, with more
 * than one point, there is a 29% chance it plays SitEnd and picks a random new point; otherwise
 * the wait starts over. canUpdatePath is raised while resting and used up on the first frame away,
 * so each leg asks for a path once. The sit timers are reset on every walking frame, so each
 * arrival repeats the full cycle.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using GlobalEnum;
using AudioEnum;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/Dogie Actions/Dogie Wander")]
public class DogieWanderAction : DogieAction
{
    public float distanceToWPTarget;
    
    public float waitingTime;
    public float maxWaitingTime;
    
    /// <summary>
    /// An index into WanderPoints. It is always used modulo Count.
    /// </summary>
    public int nextWanderPoint;
    private float currentSitStart = 0;
    private float totalSitStart;
    public float currentSitEnd;
    private float totalSitEnd;
    private float currentDelay;
    private float totalDelay;
    /// <summary>
    /// The roll after each idle or bark clip, from 0 to 99. Values below 10, a 10% chance, choose
    /// bark. Before the first roll it holds its default of 0, which is in the bark band.
    /// </summary>
    private int whichMove;
    private int chanceToMove;
    private bool canUpdatePath;
    private bool canPlaySound;
    private float nextdistance;

    public override void OnEnterAction(DogieStateController controller)
    {
        controller.dogieManager.overrideDirection = false;
        controller.dogieManager.isFromWander = true;
        controller.dogieManager.isFromIdle = false;

        DogieAnimationData getTotalSitEnd = controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_SitEnd);
        totalSitEnd = getTotalSitEnd.animationDuration;
        currentSitEnd = 0;
        
        DogieAnimationData getTotalSitStart = controller.dogieManager.characterAnimation.animationList.GetData(TypeAnimation.Dogie_SitStart);
        totalSitStart = getTotalSitStart.animationDuration;
        currentSitStart = 0;
        
        waitingTime = 0;
        // Random.Range with int arguments excludes the upper bound, so the wait is 10 to 14 whole
        // seconds.
        maxWaitingTime = Random.Range(10, 15);

        nextWanderPoint = 0;
        // WanderPoints must hold at least one entry, because a Count of zero makes this modulo
        // throw.
        controller.dogieManager.nextDogieDestination = controller.dogieManager.WanderPoints[nextWanderPoint % controller.dogieManager.WanderPoints.Count];

        controller.gameObject.GetComponent<DogieAI>().UpdateDogiePathOnce(controller.dogieManager.nextDogieDestination);
        controller.gameObject.GetComponent<DogieAI>().speed = 50;
        controller.dogieManager.overrideDirection = true;

        controller.dogieManager.isChasing = true;
        canUpdatePath = false;
    }

    public override void DogieAct(DogieStateController controller)
    {
        Wander(controller);
    }

    private void Wander(DogieStateController controller)
    {
        distanceToWPTarget = Vector2.Distance(controller.transform.position, controller.dogieManager.nextDogieDestination);
        
        if (distanceToWPTarget <= 3f)
        {
            controller.dogieManager.characterAnimation.SetDirection(controller.GetComponent<DogieAI>().previousDirection);
            
            controller.dogieManager.isChasing = false;
            // With only one point, the destination is pinned to where the dog stands, so it stays
            // put and never asks for a new path.
            if (controller.dogieManager.WanderPoints.Count > 1)
            {
                canUpdatePath = true;
            }
            else
            {
                controller.dogieManager.nextDogieDestination = controller.transform.position;
            }
            
            // The settle phase ends 0.1 seconds before the SitStart length, and Idle, not
            // SitStart, is what plays during it.
            if (currentSitStart >= totalSitStart-0.1f)
            {
                if (waitingTime >= maxWaitingTime)
                {
                    // The move roll happens only while currentSitEnd is still 0, so it is rolled
                    // once when the wait ends and stays the same while SitEnd plays.
                    if (currentSitEnd <= 0)
                    {
                        chanceToMove = Random.Range(0, 100);
                    }
                    
                    // A roll from 71 to 99, 29 of the 100 values, makes the dog move. With one
                    // point it never does.
                    if (chanceToMove > 70 && controller.dogieManager.WanderPoints.Count>1)
                    {
                        // Once SitEnd has played, a random point is chosen. If it lies within 2
                        // units, the dog is already there: nothing is committed, and the next
                        // frame rolls a new index because both timers are still over their limits.
                        // For example, with three points and the dog at point 1, rolling 1 simply
                        // retries.
                        if (currentSitEnd >= totalSitEnd)
                        {
                            nextWanderPoint = Random.Range(0, controller.dogieManager.WanderPoints.Count);

                            nextdistance = Vector2.Distance(controller.transform.position,
                                controller.dogieManager.WanderPoints[nextWanderPoint % controller.dogieManager.WanderPoints.Count]);
                            
                            if (nextdistance <= 2f)
                            {
                                nextWanderPoint = Random.Range(0, controller.dogieManager.WanderPoints.Count);
                            }
                            else
                            {
                                // The new destination is more than 2 units away, so on the next
                                // frame the walking branch runs and the raised canUpdatePath asks
                                // for a path to it.
                                controller.dogieManager.nextDogieDestination = controller.dogieManager.WanderPoints[nextWanderPoint % controller.dogieManager.WanderPoints.Count];
                                
                                waitingTime = 0;
                            }
                            
                            
                        }
                        else
                        {
                            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_SitEnd);
                            currentSitEnd += Time.deltaTime;
                        }
                    }
                    else
                    {
                        // A failed roll starts a fresh wait with a new random length while the dog
                        // stays at its point.
                        waitingTime = 0;
                        maxWaitingTime = Random.Range(10, 15);
                    }
                }
                else
                {
                    waitingTime += Time.deltaTime;

                    // The two checks follow each other, so a roll made while finishing an idle
                    // clip can fall below 10 and start the bark branch in the same frame.
                    if (whichMove >= 10)
                    {
                        DogieIdleRandom(controller,TypeAnimation.Dogie_Idle);
                    }
                    
                    if (whichMove < 10 )
                    {
                        // canPlaySound is raised on every roll, so the 3D bark sound plays once at
                        // the start of each bark clip.
                        if (canPlaySound)
                        {
                            Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(SFXID.SFX_Character_Dog_Bark, controller.gameObject);
                            canPlaySound = false;
                        }
                        DogieIdleRandom(controller,TypeAnimation.Dogie_Bark);
                    }
                }
            }
            else
            {
                controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Idle);
                currentSitStart += Time.deltaTime;
            }
        }
        else
        {
            // With one point or none, the destination keeps following the dog, so distance stays
            // at 0 from the next frame on.
            if (controller.dogieManager.WanderPoints.Count <= 1)
            {
                controller.dogieManager.nextDogieDestination = controller.transform.position;
            }
            
            if (canUpdatePath)
            {
                controller.dogieManager.isChasing = true;
                
                controller.gameObject.GetComponent<DogieAI>().UpdateDogiePathOnce(controller.dogieManager.nextDogieDestination);
                canUpdatePath = false;
            }
            controller.gameObject.GetComponent<DogieAI>().speed = 50f;
            // Resetting both sit timers here makes the next arrival go through the settle phase
            // and SitEnd from the start.
            currentSitStart = 0;
            currentSitEnd = 0;
            
            controller.dogieManager.characterAnimation.PlayAnimation(TypeAnimation.Dogie_Walk);
        }
    }

    /// <summary>
    /// Plays the given clip until its length has passed, then rolls whichMove, raises canPlaySound
    /// and resets the timer. On the frame of a roll no clip is requested. The length is read again
    /// on every call because the caller switches between idle and bark, and currentDelay is shared
    /// by both.
    /// </summary>
    private void DogieIdleRandom(DogieStateController controller,TypeAnimation _animationType)
    {
        DogieAnimationData getTotalDelay = controller.dogieManager.characterAnimation.animationList.GetData(_animationType);
        totalDelay = getTotalDelay.animationDuration;

        if (currentDelay >= totalDelay)
        {
            whichMove = Random.Range(0, 100);
            canPlaySound = true;
            currentDelay = 0;
        }
        else
        {
            currentDelay += Time.deltaTime;
            controller.dogieManager.characterAnimation.PlayAnimation(_animationType);
        }
    }
}
