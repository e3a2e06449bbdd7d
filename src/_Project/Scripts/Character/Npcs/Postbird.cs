/*
 * Keeps the post bird off its schedule until the post drop upgrade level is above zero. Every plan
 * change re-reads that level first, and while it is zero or less the out plan is forced. The bird
 * is never interactable.
 */
using UnityEngine;
using ChemistEventEnum;
using GlobalEnum;
using NPCEnum;

public class Postbird : NPC
{
    private PostBirdState postBirdState = PostBirdState.UNAVAILABLE;

    public override bool IsInteractable()
    {
        return false;
    }

    public override void SetPlan(NPCPlan _plan, bool _force = false)
    {
        CheckStoryProgression();
        switch (postBirdState)
        {
            case PostBirdState.UNAVAILABLE:
                // _force is replaced with true so the out plan takes over even from a running
                // plan.
                base.SetPlan(npcDatas.GetOutPlan, true);
                break;
            case PostBirdState.AVAILABLE:
                base.SetPlan(_plan, _force);
                break;
        }
    }

    public override void SkipToNextPlan()
    {
        CheckStoryProgression();
        switch (postBirdState)
        {
            //스토리상으로 나오지 않는 조건(게임 초기 등..)에선 그냥 집으로 보낸다.
            case PostBirdState.UNAVAILABLE:
                base.SetPlan(npcDatas.GetOutPlan, true);
                break;
            case PostBirdState.AVAILABLE:
                base.SkipToNextPlan();
                break;
        }
    }

    public void CheckStoryProgression()
    {
        // Re-evaluated on each call, so the bird leaves its schedule again if the level drops back
        // to zero.
        if (ChemistUpgradeManager.GET_POST_DROP_LEVEL > 0)
        {
            postBirdState = PostBirdState.AVAILABLE;
        }
        else
        {
            postBirdState = PostBirdState.UNAVAILABLE;
        }
    }

    //enum
    private enum PostBirdState
    {
        UNAVAILABLE = 0,
        AVAILABLE = 1
    }
}
