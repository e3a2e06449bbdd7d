/*
 * Does the same as Dan's plan rules with the NPC ids swapped: when the NPC with id DAN is sick or
 * away, every plan request becomes this NPC's forced out plan, and IsOnMap returns false.
 */
using UnityEngine;
using NPCEnum;

public class Dev : NPC
{
    public override void SetPlan(NPCPlan _plan, bool _force = false)
    {
        NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DAN);
        if (health.isSick || health.isAway)
            base.SetPlan(npcDatas.GetOutPlan, true);
        else
            base.SetPlan(_plan, _force);
    }

    public override void SkipToNextPlan()
    {
        NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DAN);
        if (health.isSick || health.isAway)
            base.SetPlan(npcDatas.GetOutPlan, true);
        else
            base.SkipToNextPlan();
    }
    /// <summary>
    /// True only when the NPC with id DAN is well and this NPC's current plan is not the out plan.
    /// </summary>
    public bool IsOnMap
    {
        get
        {
            NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DAN);
            if (health.isSick || health.isAway)
                return false;
            return GetCurrentPlan != npcDatas.GetOutPlan;
        }
    }
}
