/*
 * Rue's schedule is gated by story progress: before every plan change CheckStoryProgression
 * recomputes rueState from the intro event states, and in any state but NORMAL the sick plan is
 * forced in place of the requested or next plan. That check also writes isSick, isAway and awayCnt
 * into npcDatas' health data, so while INTRO_04 is not complete, every SetPlan or SkipToNextPlan
 * resets those fields. RunAction maps plan action types to animations, with one bench-dependent
 * case.
 */
using UnityEngine;
using ChemistEventEnum;
using static ChemistEventManager;
using GlobalEnum;
using NPCEnum;

public class Rue : NPC
{
    /// <summary>
    /// Set only by CheckStoryProgression, which every plan change calls first, so the field is
    /// never read stale there.
    /// </summary>
    private RueState rueState;

    /// <summary>
    /// The caller's plan and _force are honored only in NORMAL; in OUT or SICK the sick plan is
    /// applied with _force true, whatever the caller passed.
    /// </summary>
    public override void SetPlan(NPCPlan _plan, bool _force = false)
    {
        CheckStoryProgression();
        switch (rueState)
        {
            case RueState.NORMAL:
                base.SetPlan(_plan, _force);
                break;
            case RueState.OUT:
                base.SetPlan(npcDatas.GetSickPlan, true);
                break;
            case RueState.SICK:
                base.SetPlan(npcDatas.GetSickPlan, true);
                break;
        }
    }

    /// <summary>
    /// In OUT or SICK the schedule does not advance; the sick plan is reapplied instead, exactly as
    /// in SetPlan.
    /// </summary>
    public override void SkipToNextPlan()
    {
        CheckStoryProgression();
        switch (rueState)
        {
            case RueState.NORMAL:
                base.SkipToNextPlan();
                break;
            case RueState.OUT:
                base.SetPlan(npcDatas.GetSickPlan, true);
                break;
            case RueState.SICK:
                base.SetPlan(npcDatas.GetSickPlan, true);
                break;
        }
    }

    /// <summary>
    /// Plan types without a case play nothing and never reach base.RunAction. ACTION2 is the only
    /// case that passes currentDirection to the animation.
    /// </summary>
    protected override void RunAction(NPCPlanType _planType)
    {
        switch (_planType)
        {
            case NPCPlanType.ACTION1:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION1, true);
                break;
            case NPCPlanType.ACTION2:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION2, currentDirection, true);
                break;
            case NPCPlanType.ACTION3:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION3, true);
                break;
            case NPCPlanType.ACTION4:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION4, true);
                break;
            case NPCPlanType.ACTION5:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION5, true);
                break;
            case NPCPlanType.ACTION6:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION6, true);
                break;
            case NPCPlanType.ACTION7:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION7, true);
                break;
            case NPCPlanType.ACTION8:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION8, true);
                break;
            case NPCPlanType.ACTION9:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION9, true);
                break;
            case NPCPlanType.ACTION10:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION10, true);
                break;
            case NPCPlanType.ACTION11:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION11, true);
                break;
            // With no bench assigned, the null check falls through to the plain ACTION12
            // animation.
            case NPCPlanType.ACTION12:
                //플레이어가 옆을 점유중이라면 옆에 앉아있는 애니메이션을 재생
                if (benchObject != null && benchObject.GetLeftSeat.Character is PlayerCharacter)
                {
                    characterAnimation.PlayAnimation(TypeAnimation.Sit, true);
                }
                else
                {
                    characterAnimation.PlayAnimation(TypeAnimation.ACTION12, true);
                }
                break;
            case NPCPlanType.ACTION13:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION13, true);
                break;
            case NPCPlanType.ACTION14:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION14, true);
                break;
            case NPCPlanType.ACTION15:
                characterAnimation.PlayAnimation(TypeAnimation.ACTION15, true);
                break;
        }
    }

    /// <summary>
    /// The events are checked from latest to earliest, so once INTRO_04 is complete the INTRO_02
    /// branch is skipped and the health data is left alone.
    /// </summary>
    public void CheckStoryProgression()
    {
        //시작 부분에 [어.. 저기 계신가요...? 책 조금만 빌려가도 될까요..?]부분을 체험했다면 상태변화.
        if (GET_EVENT_STATE(ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_04) == EventState.COMPLETED)
        {
            // NORMAL keeps whatever health values npcDatas already holds.
            rueState = RueState.NORMAL;
        }
        //시작 부분에 [책  좀 빌려갈수 있을까요?]부분을 체험했다면 방문 대기일상 패턴으로 돌입.
        else if (GET_EVENT_STATE(ChemistEventID.EVENT_NEUTRAL_DISEASE_INTRO_02) == EventState.COMPLETED)
        {
            //맨 첫 후속방문때 자기가 병에 걸렸었다는 사실을 잊고 다시 병에 걸리는걸 막기 위해
            npcDatas.GetHealthData.isSick = true;
            // These values are rewritten on every check while in this branch, so changes made to
            // them elsewhere last only until the next plan change.
            npcDatas.GetHealthData.isAway = false;
            npcDatas.GetHealthData.awayCnt = 0;
            rueState = RueState.SICK;
        }
        //시작 부분에 아무것도 체험을 안했다면 외지인 상태로 전환
        else
        {
            npcDatas.GetHealthData.isSick = false;
            npcDatas.GetHealthData.isAway = true;
            // As in the SICK branch, these are reapplied on every check until INTRO_02 completes.
            npcDatas.GetHealthData.awayCnt = 99;
            rueState = RueState.OUT;
        }
    }

    //enum
    private enum RueState
    {
        NORMAL = 0,
        OUT = 1,
        SICK = 2
    }
}
