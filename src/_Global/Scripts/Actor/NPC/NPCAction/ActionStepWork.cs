/*
 * Drives an NPC through a WORK plan step as a per-frame state machine. After the NPC reaches the
 * plan's last main waypoint, the step builds a route that starts there and continues through the
 * work waypoints of one work entry, chosen in order or by a percentage roll. The NPC walks the
 * route forward (MOVING), holds the work pose at the end for that waypoint's wait time (WORK),
 * walks back (RETURN) and then loads the next entry. Each frame it also estimates the route time,
 * and if the next plan starts too soon it walks back to the start (BACKTRACK) and idles
 * (BACKTRACK_WAIT).
 */
using GlobalEnum;
using NPCEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WaypointEnum;

public class ActionStepWork : ActionStep
{
    /// <summary>
    /// workIndex selects the entry in currentPlan.npcWorkWaypoint. lastWorkIndex keeps the previous
    /// choice so a repeated pick can be detected.
    /// </summary>
    int workIndex;
    int lastWorkIndex;

    /// <summary>
    /// Position in workPointList of the waypoint being walked to. Index 0 is the main waypoint and
    /// the last index is where work happens.
    /// </summary>
    int workPointID;

    /// <summary>
    /// Estimated time to traverse the route. It is rebuilt each frame while not backtracking, and
    /// 1.5 times this value sets the idle wait after a backtrack.
    /// </summary>
    float workPointTime;

    /// <summary>
    /// Timer and its limit, shared by WORK (limit is the last waypoint's wait time) and
    /// BACKTRACK_WAIT.
    /// </summary>
    float timeElapsed;
    float stateLength;

    bool workStart;
    /// <summary>
    /// Set when the next plan is close. While set, CheckBacktrackTime and the workPointTime reset
    /// are skipped, until BACKTRACK_WAIT ends.
    /// </summary>
    bool backtrackWork;

    /// <summary>
    /// workPointOffset is the position offset of the loaded entry. lastWorkPointOffset keeps the
    /// offset from before the latest load, so an offset applied under the old entry can still be
    /// removed.
    /// </summary>
    Vector3 workPointOffset;
    Vector3 lastWorkPointOffset;

    WorkState workState;
    NPCPlan currentPlan;

    List<NPCWorkpoint> workPointList;
    enum WorkState
    {
        NONE,
        WORK,
        MOVING,
        RETURN,
        BACKTRACK,
        BACKTRACK_WAIT,
    };

    /// <summary>
    /// Starts at work entry 0, or a rolled entry when the plan uses chances, in MOVING at route
    /// index 0. Work itself does not start until the main waypoint is reached.
    /// </summary>
    protected override void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        base.Set(chara, type, onWPReach);

        currentPlan = npc.GetCurrentPlan;

        //pick random work index
        this.workIndex = 0;
        this.lastWorkIndex = 0;
        backtrackWork = false;

        workPointList = new List<NPCWorkpoint>();

        if (npc.GetCurrentPlan.npcWorkIsChance)
            workIndex = RollWorkIndex();

        LoadWorkWaypoint(workIndex);

        workStart = false;
        workState = WorkState.MOVING;

        workPointID = 0;
    }

    public override void StepUpdate()
    {
        if (!stepActive)
            return;

        // Until the main waypoint is reached the step only walks. Once MoveToWaypoint stops
        // returning true, the route is scheduled once and the state machine takes over in the same
        // frame.
        if (!workStart)
        {
            if (MoveToWaypoint())
                return;
            ScheduleStepAction();
        }

        RunWorkState();
    }

    protected override void ScheduleStepAction()
    {
        // With no work route the step ends here. The NPC faces the waypoint's direction, or calls
        // SetFacingDirection when the waypoint has none, plays idle and deactivates the step.
        if (workPointList.Count < 1)
        {
            // no work waypoints, idle
            if (waypoint.WAYPOINT_DIRECTION == Direction.None)
                npc.SetFacingDirection();
            else
                npc.SetDirection(waypoint.WAYPOINT_DIRECTION);

            npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Idle);
            npc.GetActivityState = NpcActivityState.IDLE;

            stepActive = false;
            return;
        }

        if (!npc.ON_WORK)
            npc.ON_WORK = true;

        timeElapsed = 0;
        workStart = true;

        // Route index 0 is the main waypoint, matching the workPointID of 0 set in Set.
        npc.SetDestPoint(workPointList[0].workWaypoint);
    }

    void RunWorkState()
    {
        // The time estimate is rebuilt from zero each frame. It stays frozen once backtracking has
        // begun, so the BACKTRACK_WAIT length is based on it.
        if (!backtrackWork)
            workPointTime = 0;
        CheckBacktrackTime();

        switch (workState)
        {
            case WorkState.WORK:

                timeElapsed += Time.deltaTime;

                // A backtrack interrupts work at once: the NPC steps one point back toward index 0
                // and its shadow is shown again.
                if (backtrackWork)
                {
                    if (workPointID != 0)
                    {
                        workPointID--;
                        npc.SetDestPoint(workPointList[workPointID].workWaypoint);
                    }
                    else
                        npc.SetDestPoint(workPointList[0].workWaypoint);

                    workState = WorkState.BACKTRACK;

                    if (!npc.GetShadow.activeSelf)
                        npc.GetShadow.SetActive(true);

                    break;
                }

                // In sequential mode, with three entries workIndex goes 0, 1, 2, 0. A chance plan
                // rolls instead and may pick the same entry again.
                if (timeElapsed >= stateLength)
                {
                    lastWorkIndex = workIndex;

                    if (currentPlan.npcWorkIsChance)
                        workIndex = RollWorkIndex();
                    else
                    {
                        workIndex++;
                        if (workIndex >= currentPlan.npcWorkWaypoint.Count)
                            workIndex = 0;
                    }

                    //rolls the same workindex
                    if (lastWorkIndex == workIndex)
                    {
                        LoadWorkWaypoint(workIndex);

                        workPointID = workPointList.Count - 1;

                        RemoveOverrideOffset();
                        StartWork();

                        if (!npc.GetShadow.activeSelf)
                            npc.GetShadow.SetActive(true);

                        break;
                    }

                    //from sit to standing - roll again 
                    if ((this.npc.GetActivityState == NpcActivityState.SIT || this.npc.GetActivityState == NpcActivityState.SIT_ACTION))
                    {
                        if (workPointList.Count - 2 == 0)
                        {
                            LoadWorkWaypoint(workIndex);
                            if (workPointList.Last().GetWorkType == WorkType.SIT || workPointList.Last().GetWorkType == WorkType.SIT_ANIM)
                            {
                                if (workPointList.Count == 2)
                                {
                                    // only one seat spot, still seated, worked there
                                    workPointID = 1;
                                    // The load above has already replaced workPointOffset, so for
                                    // this two-point seat route the removal uses
                                    // lastWorkPointOffset.
                                    RemoveOverrideOffset();
                                    StartWork();
                                    return;
                                }
                            }
                            workState = WorkState.MOVING;

                            workPointID = 0;
                            npc.SetDestPoint(workPointList[0].workWaypoint);

                            if (!npc.GetShadow.activeSelf)
                                npc.GetShadow.SetActive(true);

                            break;
                        }
                    }

                    //do not return to seat
                    workPointID = workPointList.Count - 2;
                    // The walk back starts from the point before the work spot. With a 4-point
                    // route it targets index 2, and RETURN then counts down to 0.
                    npc.SetDestPoint(workPointList[workPointID].workWaypoint);

                    workState = WorkState.RETURN;

                    if (!npc.GetShadow.activeSelf)
                        npc.GetShadow.SetActive(true);

                    // The state is already RETURN here, so the offset is subtracted through the
                    // RETURN branch of RemoveOverrideOffset.
                    RemoveOverrideOffset();
                }

                break;

            case WorkState.MOVING:

                MoveToWaypoint();

                // Each reached point advances workPointID, and reaching the last point starts
                // work. For a 3-point route this goes 0, 1, 2, then StartWork.
                if (isWaypointReach)
                {
                    if (backtrackWork)
                    {
                        if (workPointID != 0)
                        {
                            workPointID--;
                            npc.SetDestPoint(workPointList[workPointID].workWaypoint);
                        }
                        else
                            npc.SetDestPoint(workPointList[0].workWaypoint);

                        workState = WorkState.BACKTRACK;
                    }
                    else
                    {
                        if (workPointID < workPointList.Count - 1)
                        {
                            workPointID++;
                            npc.SetDestPoint(workPointList[workPointID].workWaypoint);

                            workState = WorkState.MOVING;
                        }
                        else
                        {
                            StartWork();
                        }

                    }
                }

                break;

            case WorkState.RETURN:

                MoveToWaypoint();

                if (isWaypointReach)
                {
                    if (backtrackWork)
                    {
                        if (workPointID != 0)
                        {
                            workPointID--;
                            npc.SetDestPoint(workPointList[workPointID].workWaypoint);
                        }
                        else
                            npc.SetDestPoint(workPointList[0].workWaypoint);

                        workState = WorkState.BACKTRACK;
                    }
                    else
                    {
                        // Walks back one point at a time. At index 0 the entry chosen in WORK is
                        // finally loaded, and the NPC leaves its seat before walking the new
                        // route.
                        if (workPointID > 0)
                        {
                            workPointID--;
                            npc.SetDestPoint(workPointList[workPointID].workWaypoint);
                        }
                        else
                        {
                            // find another spawn point
                            LoadWorkWaypoint(workIndex);
                            npc.ResetSeat();

                            // reset to moving state
                            workState = WorkState.MOVING;

                            workPointID = 0;
                            npc.SetDestPoint(workPointList[0].workWaypoint);
                        }
                    }
                }

                break;

            case WorkState.BACKTRACK:

                MoveToWaypoint();

                if (isWaypointReach)
                {
                    // Once index 0 is reached, the NPC idles for 1.5 times the frozen time
                    // estimate; an estimate of 0.2 gives a 0.3 wait.
                    if (workPointID > 0)
                    {
                        workPointID--;
                        npc.SetDestPoint(workPointList[workPointID].workWaypoint);
                    }
                    else
                    {
                        timeElapsed = 0;
                        stateLength = workPointTime * 1.5f;
                        workState = WorkState.BACKTRACK_WAIT;
                        npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Idle);

                        npc.GetActivityState = NpcActivityState.IDLE;
                    }
                }

                break;

            case WorkState.BACKTRACK_WAIT:

                timeElapsed += Time.deltaTime;

                // After the wait the state becomes NONE, which no case handles. Clearing
                // backtrackWork lets CheckBacktrackTime run again.
                if (timeElapsed >= stateLength)
                {
                    workState = WorkState.NONE;
                    backtrackWork = false;
                }
                break;
        }
    }

    /// <summary>
    /// Uses the last route point for both the wait length and the work pose, then shifts the NPC by
    /// the entry's depth and offset. RemoveOverrideOffset must undo that shift before the NPC
    /// walks.
    /// </summary>
    void StartWork()
    {
        if (workPointList == null || workPointList.Count == 0)
            return;

        timeElapsed = 0;
        stateLength = workPointList.Last().workWaypoint.WAYPOINT_WAIT_TIME;
        workState = WorkState.WORK;

        Direction dir = workPointList.Last().workWaypoint.WAYPOINT_DIRECTION;
        DoWorkAfterReach(workPointList.Last().GetWorkType, workPointList.Last().GetWorkAnim, dir);


        ApplyOverrideOffset();
    }

    /// <summary>
    /// Moves the transform directly, adding the last point's workDepth on z and then the entry
    /// offset.
    /// </summary>
    void ApplyOverrideOffset()
    {
        npc.transform.position = npc.transform.position + new Vector3(0, 0, workPointList.Last().workDepth);
        npc.transform.position = npc.transform.position + workPointOffset;
    }

    /// <summary>
    /// Subtracts what ApplyOverrideOffset added, choosing the offset by state; in other states
    /// nothing is removed.
    /// </summary>
    void RemoveOverrideOffset()
    {
        // revert offset
        if (workState == WorkState.RETURN)
            npc.SetPosition(npc.transform.position - workPointOffset - new Vector3(0, 0, workPointList.Last().workDepth));
        else if (workState == WorkState.WORK)
        {
            if (workPointList.Last().GetWorkType == WorkType.SIT || workPointList.Last().GetWorkType == WorkType.SIT_ANIM)
            {
                if (workPointList.Count == 2)
                {
                    // only one seat spot, still seated, worked there
                    npc.SetPosition(npc.transform.position - lastWorkPointOffset - new Vector3(0, 0, workPointList.Last().workDepth));
                    return;
                }
            }
                npc.SetPosition(npc.transform.position - workPointOffset - new Vector3(0, 0, workPointList.Last().workDepth));
        }
    }

    protected virtual void DoWorkAfterReach(WorkType workType, NPCPlanType animation, Direction dir = Direction.Bottom)
    {
        // Sitting only starts from IDLE or WALK. It uses the first non-null ChairObject the NPC
        // reports, and only if that chair is empty.
        if (workType == WorkType.SIT_ANIM || workType == WorkType.SIT)
        {
            if (npc.GetActivityState == NpcActivityState.IDLE || npc.GetActivityState == NpcActivityState.WALK)
            {
                List<ChairObject> interactiveObjectList = npc.GetInteractiveObject<ChairObject>();
                if (interactiveObjectList.Count > 0)
                {
                    ChairObject firstInteractiveObject = interactiveObjectList.FirstOrDefault(x => x != null);

                    if (firstInteractiveObject == null)
                        return;

                    if (firstInteractiveObject.IsEmpty)
                    {
                        npc.Sit(firstInteractiveObject);
                        npc.GetActivityState = NpcActivityState.SIT;
                    }
                }
            }
        }

        // Direction.None is treated as Bottom.
        if (dir == Direction.None)
            dir = Direction.Bottom;

        if (workType != WorkType.SIT || workType == WorkType.SIT_ANIM)
            npc.SetDirection(dir);

        if (animation == NPCPlanType.IDLE)
        {
            npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Idle, dir);
            npc.GetActivityState = NpcActivityState.IDLE;
        }
        else if (animation == NPCPlanType.SIT)
        {
            // Only route points within 10 units of the NPC decide the pose: an empty workAnim
            // gives idle, otherwise the sit animation.
            for (int i = 0; i < workPointList.Count; i++)
            {
                if (Vector2.Distance(workPointList[i].workWaypoint.WAYPOINT_POSITION, npc.POSITION) < 10f)
                {
                    if (workPointList[i].workAnim == null || workPointList[i].workAnim == string.Empty || workPointList[i].workAnim == "")
                    {
                        //SIT anim not in file
                        npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Idle);
                        npc.GetActivityState = NpcActivityState.IDLE;

                    }
                    else
                    {
                        npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Sit);
                        npc.GetActivityState = NpcActivityState.SIT;
                    }

                }
            }
        }
        else if (animation.ToString().Contains("ACTION"))
        {
            // An ACTION plan type is mapped to the TypeAnimation with the same name. That name
            // must exist in TypeAnimation, or Enum.Parse throws.
            TypeAnimation anim = (TypeAnimation)Enum.Parse(typeof(TypeAnimation), animation.ToString());


            for (int i = 0; i < workPointList.Count; i++)
            {
                if (Vector2.Distance(workPointList[i].workWaypoint.WAYPOINT_POSITION, npc.POSITION) < 10f)
                {
                    if (workPointList[i].workAnim == null || workPointList[i].workAnim == string.Empty || workPointList[i].workAnim == "")
                    {
                        npc.GetCharacterAnimation.PlayAnimation(TypeAnimation.Idle);
                        npc.GetActivityState = NpcActivityState.IDLE;

                    }
                    else
                    {
                        npc.GetCharacterAnimation.PlayAnimation(anim);
                        // A seated-action work type records SIT_ACTION, so later checks treat the
                        // NPC as still seated.
                        npc.GetActivityState = (workType == WorkType.SIT_ANIM) ? NpcActivityState.SIT_ACTION : NpcActivityState.ACTION;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Compares the estimated route time with the hours left before the next plan in today's list.
    /// The last plan, or a plan not found in the list, has no next plan, so no backtrack is
    /// triggered.
    /// </summary>
    void CheckBacktrackTime()
    {
        if (backtrackWork)
            return;

        NPCPlan nextPlan = null;
        List<NPCPlan> listPlan = npc.GetNpcData.GetTodayPlan;

        int currentPlanIdx = listPlan.IndexOf(currentPlan);
        if (currentPlanIdx != -1 && currentPlanIdx != listPlan.Count - 1)
            nextPlan = listPlan[currentPlanIdx + 1];

        if (nextPlan != null)
        {
            for (int i = 0; i < workPointList.Count; i++)
            {
                // For each route point, both the walking and the waiting part from
                // WaypointMoveTimeIndex are added.
                workPointTime += WaypointMoveTimeIndex(i, workPointList.Select((x) => x.workWaypoint).ToList())[0];
                workPointTime += WaypointMoveTimeIndex(i, workPointList.Select((x) => x.workWaypoint).ToList())[1];
            }

            // remaining time from the *current* end of our wl
            if (nextPlan.planStartTime - TimeManager.GET_TIME_IN_HOUR_FLOAT < workPointTime * 1.5f)
            {
                // With the next plan at 14.0, the current time 13.8 and an estimate of 0.2, the
                // 0.2 hours left are less than 0.3, so backtracking starts.
                backtrackWork = true;
            }
        }
    }

    //custom probability table
    int RollWorkIndex()
    {
        // Returns -1 for a non-WORK plan or one with no work entries.
        if (currentPlan == null || currentPlan.GetPlanType != NPCPlanType.WORK || currentPlan.npcWorkWaypoint.Count == 0)
            return -1;

        // Each entry takes a band as wide as its workWPChance. With chances 30 and 50, rolls 1 to
        // 30 pick entry 0 and 31 to 80 pick entry 1. A roll in no band, such as 0 or 81 to 99,
        // falls back to a uniform pick.
        int roll = UnityEngine.Random.Range(0, 100);
        int selected = -1;

        int _p1 = 0; int _p2 = 0;
        for (int i = 0; i < currentPlan.npcWorkWaypoint.Count; i++)
        {
            _p2 += currentPlan.npcWorkWaypoint[i].workWPChance;
            if (roll > _p1 && roll <= _p2)
            {
                selected = i;
                break;
            }
            _p1 = _p2;
        }

        if (selected == -1)
            selected = UnityEngine.Random.Range(0, currentPlan.npcWorkWaypoint.Count);

        return selected;
    }

    // if workPointList is empty it will use the waypoints as default for idle animation
    void LoadWorkWaypoint(int index)
    {
        // Does nothing for a non-WORK plan or one with no entries, so the previous route stays
        // loaded.
        if (currentPlan == null || currentPlan.GetPlanType != NPCPlanType.WORK || currentPlan.npcWorkWaypoint.Count == 0)
            return;

        // add primary waypoint first then add work waypoints
        workPointList.Clear();

        // The previous offset is saved before being replaced, so RemoveOverrideOffset can undo an
        // offset applied under the earlier entry.
        lastWorkPointOffset = workPointOffset;
        workPointOffset = currentPlan.npcWorkWaypoint[index].workWPOffset;

        // Route index 0 is a new workpoint wrapping the plan's last main waypoint, so every route
        // starts and ends there.
        var copyWP = new NPCWorkpoint();
        copyWP.workWaypoint = currentPlan.npcWaypointList.Last();
        workPointList.Add(copyWP);

        for (int i = 0; i < currentPlan.npcWorkWaypoint[index].workWaypoint.Count; i++)
        {
            NPCWorkpoint wayPoint = currentPlan.npcWorkWaypoint[index].workWaypoint[i];
            // Work waypoints are tagged WORK. SIT work points get "SIT" as workAnim so that
            // DoWorkAfterReach's empty-animation check does not switch them to idle.
            wayPoint.workWaypoint.WAYPOINT_TYPE = WaypointType.WORK;

            // sit work waypoints get the sit animation param
            if (wayPoint.GetWorkType == WorkType.SIT)
                wayPoint.workAnim = "SIT";
            workPointList.Add(currentPlan.npcWorkWaypoint[index].workWaypoint[i]);
        }
    }

    // copy from ActionStepMove
    float[] WaypointMoveTimeIndex(int index, List<NPCWaypoint> waypointList)
    {
        // Returns the walking time and the waiting time, each divided by 45; the first point has
        // no walking distance.
        float[] ret = new float[2];

        float distance;
        if (index == 0)
            distance = 0;
        else
            distance = Vector2.Distance(waypointList[index - 1].WAYPOINT_POSITION, waypointList[index].WAYPOINT_POSITION);

        float time = 0;
        // Points 90 units apart at speed 1 give a move of 90 and a ret[0] of 2.
        float move = distance / waypointList[index].WAYPOINT_SPEED;
        switch (waypointList[index].WAYPOINT_TYPE)
        {
            case WaypointType.IDLE:
                // main waypoints already dont wait time during idle animation
                if (waypointList[index].WAYPOINT_TYPE == WaypointType.WORK)
                    time = waypointList[index].WAYPOINT_WAIT_TIME;
                else
                    time = 0;
                break;

            // Fade waypoints add a fixed 0.5 wait, and a fade-in adds no walking time.
            case WaypointType.FADE_IN:
                move = 0f;
                time = 0.5f;
                break;

            case WaypointType.FADE_OUT:
                time = 0.5f;
                break;
        }
        ret[0] = move / 45f;
        ret[1] = time / 45f;

        return ret;
    }
}
