/*
 * Ties Dan's schedule to the health of the NPC with id DEV and adds timed random speech. If that
 * NPC is sick or away, every plan request is replaced by Dan's forced out plan. Each
 * CharacterUpdate also counts down a timer that shows a localized monologue bubble.
 */
using DialogEnum;
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;

using NPCEnum;

public class Dan : NPC
{
    [SerializeField]
    List<string> monologContentID;
    /// <summary>
    /// Starts at zero, so the first frame that qualifies shows a bubble at once.
    /// </summary>
    float randomMonologDelay;

    public override void SetPlan(NPCPlan _plan, bool _force = false)
    {
        NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DEV);
        if (health.isSick || health.isAway)
            base.SetPlan(npcDatas.GetOutPlan, true);
        else
            base.SetPlan(_plan, _force);
    }

    public override void SkipToNextPlan()
    {
        NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DEV);
        if (health.isSick || health.isAway)
            base.SetPlan(npcDatas.GetOutPlan, true);
        else
            base.SkipToNextPlan();
    }

    public override void CharacterUpdate()
    {
        base.CharacterUpdate();
        RandomMonolog();
    }

    void RandomMonolog()
    {
        // Dan's own sickness or absence, a running event or an interaction stops the countdown
        // until they end.
        if (npcDatas.GetHealthData.isSick || npcDatas.GetHealthData.isAway || npcEvent.onEvent || _onInteract)
            return;
        randomMonologDelay -= Time.deltaTime;
        if (randomMonologDelay <= 0) {
            BubbleText txt = GetNpcBubbleText;
            // The integer Random.Range excludes its upper bound, so any index in the list can be
            // picked; the list must not be empty.
            string dialog = $"DAN/{monologContentID[Random.Range(0, monologContentID.Count)]}";
            // If a bubble is already showing, no new one is shown, but the timer still resets.
            if (!txt.isActive)
                txt.Call((int)TextBubblePosition.UPPER, dialog.GetLocalizeText(), DialogEmotion.NORMAL, false);
            randomMonologDelay = Random.Range(12f, 15f);
        }
    }

    protected override void RunAction(NPCPlanType _planType)
    {
        switch (_planType)
        {
            case NPCPlanType.ACTION9:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION9, false);
                break;
            default:
                base.RunAction(_planType);
                break;
        }
    }

    public bool IsOnMap
    {
        get
        {
            NpcHealthData health = NPCManager.GET_NPC_HEALTH_DATA(NpcID.DEV);
            if (health.isSick || health.isAway)
                return false;
            // Even when both are well, Dan counts as off the map while on the out plan.
            return GetCurrentPlan != npcDatas.GetOutPlan;
        }
    }

}
