/*
 * Yorn's ACTION2 and ACTION3 plans skip the base animation: RunAction pins z to -43.5 and sets
 * onTheBar. While that flag is set, each CharacterUpdate runs RandomBarAction, until OnGetNewPlan
 * clears it. RandomBarAction adds frame time up to a random delay, then flips whichAction and
 * rolls a new delay.
 */
using UnityEngine;
using GlobalEnum;
using NPCEnum;

public class Yorn : NPC
{
    private float currentDelay;
    private float maxDelay;
    private bool whichAction;
    private bool onTheBar = false;

    protected override void Awake()
    {
        base.Awake();
        // Random.Range with int arguments returns 5 through 9, so the delay is a whole number of
        // seconds from 5 to 9.
        maxDelay = Mathf.Round(UnityEngine.Random.Range(5, 10));
    }

    public override void CharacterUpdate()
    {
        base.CharacterUpdate();

        RandomBarAction();
    }

    protected override void RunAction(NPCPlanType _planType)
    {
        //계산대 업무시 실행.
        if (_planType == NPCPlanType.ACTION2 || _planType == NPCPlanType.ACTION3)
        {
            transform.position =
                new Vector3(transform.position.x, transform.position.y, -43.5f);
            // Only this flag drives the counter loop; other action types leave it as it was.
            onTheBar = true;
        }
        else
        {
            base.RunAction(_planType);
        }
    }

    protected override void OnGetNewPlan()
    {
        // Any new plan ends the counter loop at once.
        onTheBar = false;
    }

    //요른 움직임
    #region 요른 계산대 움직임

    private void RandomBarAction()
    {
        if (!onTheBar)
        {
            return;
        }

        if (whichAction)
        {
            // The frame that reaches maxDelay only resets and rerolls; no animation is played on
            // that frame.
            if (currentDelay >= maxDelay)
            {
                currentDelay = 0;
                whichAction = !whichAction;
                maxDelay = Mathf.Round(UnityEngine.Random.Range(5, 10));
            }
            else
            {
                currentDelay += Time.deltaTime;
                characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION2, Direction.Bottom, true);
            }
        }
        else
        {
            if (currentDelay >= maxDelay)
            {
                currentDelay = 0;
                whichAction = !whichAction;
                maxDelay = Mathf.Round(UnityEngine.Random.Range(5, 10));
            }
            else
            {
                currentDelay += Time.deltaTime;
                characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION2, Direction.Bottom, true);
            }
        }
    }
    #endregion
}
