/*
 * Makes the NPC feed pigeons again and again while its plan is ACTION1. RunAction starts the loop
 * and OnGetNewPlan ends it. While no event runs, CharacterUpdate counts down the delay and feeds
 * again. Each time an ACTION1 animation finishes, the completion callback calls the birds.
 */
using GlobalEnum;
using UnityEngine;
using NPCEnum;

public class Myer : NPC
{
    float pigeonCallDelay;
    bool feedingPigeon;

    protected override void Awake()
    {
        base.Awake();
        // Subscribed once in Awake; CallBird then runs after every completed animation, so it
        // filters on the animation itself.
        characterAnimation.OnCompleteAnimation += CallBird;
        feedingPigeon = false;
    }

    public override void CharacterUpdate()
    {
        base.CharacterUpdate();
        if (!ChemistEventManager.ON_EVENT)
            FeedingPigeonUpdate();
    }

    protected override void RunAction(NPCPlanType _planType)
    {
        if (_planType == NPCPlanType.ACTION1)
        {
            feedingPigeon = true;
            FeedPigeon();
        }
        else
            base.RunAction(_planType);
    }

    protected override void OnGetNewPlan()
    {
        base.OnGetNewPlan();
        // Any new plan stops the feeding loop, so the timer stops being checked.
        feedingPigeon = false;
    }

    void FeedPigeon()
    {
        characterAnimation.PlayAnimation(TypeAnimation.ACTION1, Direction.Bottom, false);
        BattleController.Instance.emoticonPoolingController.Spawn(EmoticonIDEnum.HAPPY, transform, headPosition, 1, false);
        // The next feeding happens 12 seconds later, counted only on frames outside events.
        pigeonCallDelay = 12;
    }

    void FeedingPigeonUpdate()
    {
        if (feedingPigeon)
        {
            pigeonCallDelay -= Time.deltaTime;
            if (pigeonCallDelay <= 0)
                FeedPigeon();
        }
    }

    void CallBird()
    {
        if (characterAnimation.CurrentAnimation == TypeAnimation.ACTION1)
            BirdManager.Instance.Call_Birds(22);
    }
}
