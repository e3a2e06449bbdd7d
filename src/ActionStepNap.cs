/*
 * Has an NPC nap on the first non-null bench it finds, using the nap animation from its current
 * plan. It records the bench and stops the step; without a bench it retries every frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActionStepNap : ActionStep
{
    bool napSuccess = false;
    protected override void ScheduleStepAction()
    {
        List<BenchObject> bench = npc.GetInteractiveObject<BenchObject>();
        if (bench.Count > 0)
        {
            BenchObject o = bench.First(x => x != null);
            if (o != null)
            {
                GlobalEnum.TypeAnimation anim = npc.GetCurrentPlan.GetNapAnimation;
                npc.Nap(o, anim);
                npc.benchObject = o;
                npc.GetActivityState = NPCEnum.NpcActivityState.NAP;
                stepActive = false;
                napSuccess = true;
                stepActive = false;
            }
        }
    }
}
