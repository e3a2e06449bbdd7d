/*
 * Runs a scheduled non-player character on top of MainCharacter. Each frame CharacterUpdate
 * advances the animation and speech bubble, steps the current ActionStep toward destPoint, retries
 * pending seat or bench waits, greets the player at most once per day and counts down the stop and
 * ignore timers. A plan from NPCDatas is loaded in one of two ways: SetPlan starts it from its
 * first waypoint, or jumps to its end when forced, and ResumeSchedule rebuilds the position from
 * the clock. Both write the plan's waypoints into a pool of 80 reusable NPCWaypoint objects. Each
 * reached waypoint goes through OnWaypointReach, which moves on to the next entry or, past the
 * last one, calls OnNPCArrive to start the plan's idle, sit, nap, action or bath state. A
 * character on the MainCharacter layer in the path makes the NPC pause, and repeated blocks make
 * it ignore the player and walk faster for a while.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CharacterChemist.Animation;
using Cynobex.SpritedowAnimator;
using Pathfinding;
using UnityEngine;

public class NPC : MainCharacter, IInteractiveObject
{
    /// <summary>
    /// Size of the NPCWaypoint pool built in Awake. CloneWaypoint reuses these objects for every
    /// plan instead of allocating new ones, and it stops copying at this count.
    /// </summary>
    private const int WAYPOINT_POOL_CNT = 80;

    /// <summary>
    /// Number of times the player has blocked this NPC's path. BlockByPlayer pauses the NPC on the
    /// first and second block, showing a question mark on the second, and switches to ignoring the
    /// player on the third. The count is cleared whenever ignoringPlayer is set or cleared, on
    /// Refresh and when an event starts.
    /// </summary>
    private int blockCnt;
    private float blockDelay;
    private float stopDelay;
    /// <summary>
    /// Seconds spent waiting for an occupied chair or bench, summed by WaitForSeat. Reaching 10
    /// sets ignoringPlayer, which ActivityStateUpdate uses to end the wait by force.
    /// </summary>
    private float waitForSeatDelay;
    /// <summary>
    /// True while the NPC stands at a bench's waiting position until both seats are free.
    /// ActivityStateUpdate polls it every frame.
    /// </summary>
    private bool waitForBench;
    /// <summary>
    /// True while the NPC waits beside a chair that another character holds. ActivityStateUpdate
    /// retries Sit until the chair frees up or the wait times out.
    /// </summary>
    private bool waitForSit;
    /// <summary>
    /// Nap clip kept from the last Nap call, so a deferred nap is retried with the same animation
    /// once the bench is free.
    /// </summary>
    private GlobalEnum.TypeAnimation napAnimID;

    [SerializeField]
    private NPCDataSO npcDataSO;

    /// <summary>
    /// Runtime data filled from npcDataSO in Awake. Plans, health flags, the speed level and the
    /// NPC id all come from here, so it must exist before anything reads GetNpcID.
    /// </summary>
    protected NPCDatas npcDatas;

    /// <summary>
    /// Field the NPC is counted in. It is the plan's initial field, or, in ResumeSchedule, the
    /// field of the last FADE_IN waypoint before the resumed index.
    /// </summary>
    [SerializeField]
    private GlobalEnum.FieldID currentFieldID;

    /// <summary>
    /// Today's plans, set by Refresh; until then CheckNextPlan returns at once. GetActivePlan
    /// expects the list to be ordered by planStartTime.
    /// </summary>
    private List<NPCPlan> todayPlanList;

    protected NPCPlan currentPlan;

    protected NPCEnum.NpcActivityState npcActivityState;

    /// <summary>
    /// Index in waypointList of the waypoint being travelled to. It reaches waypointCnt once the
    /// last waypoint has been passed, which is when OnNPCArrive runs.
    /// </summary>
    private int currentWaypointID;

    /// <summary>
    /// Progress into the current waypoint. ResumeSchedule sets it to a share of stateLength when it
    /// resumes inside a fade.
    /// </summary>
    private float timeElapsed;

    private float stateLength;

    /// <summary>
    /// Wait time of the waypoint that was just made the destination. It is forced to 0 where a MOVE
    /// destination is turned into IDLE.
    /// </summary>
    private float idleDelay;

    /// <summary>
    /// Working waypoints for the current plan, preallocated in Awake. Only the first waypointCnt
    /// entries are live. ResumeSchedule may insert one interpolated entry, so the list can grow
    /// past the pool size.
    /// </summary>
    private List<NPCWaypoint> waypointList;

    /// <summary>
    /// Snapshot of the running schedule taken by SaveCurrentPlan, together with the temp plan,
    /// index, count, chair and work-state fields below.
    /// </summary>
    private List<NPCWaypoint> tempWaypointList;


    private NPCPlan tempCurrentPlan;

    private int tempCurrentWaypointID;

    private int tempWaypointCnt;

    /// <summary>
    /// Count of live entries in waypointList. Entries after it still hold data left over from
    /// earlier plans.
    /// </summary>
    private int waypointCnt;

    /// <summary>
    /// Chair remembered by SaveCurrentPlan. NPCSit tries it first, but only while it is still among
    /// the chairs found around the NPC.
    /// </summary>
    [HideInInspector]
    public ChairObject tempChairObject;

    [HideInInspector]
    public ChairObject chairObject;

    [HideInInspector]
    public BenchObject benchObject;

    [HideInInspector]
    public BedObject bedObject;

    /// <summary>
    /// When false, SetPlan and ResumeSchedule teleport the NPC onto the plan's current waypoint. It
    /// turns true after any plan whose name lacks DEFAULT, so later unforced plan changes walk
    /// instead of jumping. Refresh, and a day whose plan has not started, set it back to false.
    /// </summary>
    protected bool firstPlan;

    [SerializeField]
    protected Vector3 headPosition;

    /// <summary>
    /// Shadow child found by name in Awake. It is hidden while the NPC sits, naps or bathes, and
    /// shown again when a plan is applied or an event starts.
    /// </summary>
    protected GameObject npcShadow;

    /// <summary>
    /// Last plan applied by ResumeSchedule, also written to npcDatas.LastPlan. lastActiveWaypoint
    /// below tracks the waypoint most recently made the destination.
    /// </summary>
    protected NPCPlan lastActivePlan;

    protected NPCWaypoint lastActiveWaypoint;

    [HideInInspector]
    public bool resumingPlan;

    /// <summary>
    /// When true, SchedulePlanUpdate skips RunWaypoint, so the NPC stops following its schedule
    /// while every other per-frame update keeps running.
    /// </summary>
    [HideInInspector]
    public bool STOP_SCHEDULE;

    /// <summary>
    /// Action step rebuilt by OnDestpointChange for each new destination and advanced every frame
    /// by RunWaypoint. Its reach callback calls OnWaypointReach.
    /// </summary>
    private ActionStep currentNPCAction;

    [SerializeField]
    protected CharacterAnimationNPC characterAnimation;

    [SerializeField]
    private CharacterFootStep _characterFootStep;

    [SerializeField]
    private GameObject questHintAnim;

    /// <summary>
    /// Work routine state. This class only writes NONE and MOVING. A WORK destination keeps an
    /// existing ActionStepWork instead of replacing it.
    /// </summary>
    private WorkState workState;

    private WorkState tempWorkState;

    /// <summary>
    /// Index into currentPlan.npcWorkWaypoint of the chosen work route. It is 0 unless the plan
    /// rolls a route with RollWorkIndex.
    /// </summary>
    private int workIndex;

    /// <summary>
    /// Route for the current work waypoint. Entry 0 wraps the plan's last waypoint, and the chosen
    /// route's points follow it.
    /// </summary>
    private List<NPCWorkpoint> workPointList = new List<NPCWorkpoint>();

    [HideInInspector]
    public bool ON_WORK;

    [SerializeField]
    private BubbleText npcBubbleText;

    /// <summary>
    /// Seconds left of ignoring the player. The ignoringPlayer property reads true while this is
    /// positive, and IgnoringPlayerUpdate counts it down.
    /// </summary>
    private float ignoringDelay;

    /// <summary>
    /// Seconds left of standing still for the player, backing stopByPlayer. It is set to 2 and
    /// counted down in StopByPlayerUpdate.
    /// </summary>
    private float stopByPlayerDelay;

    /// <summary>
    /// Set after a greeting, so the NPC greets at most once per day. Refresh clears it, and
    /// OnEventStart sets it so that no greeting fires after an event.
    /// </summary>
    private bool todayGreet;

    [HideInInspector]
    public NPCEvent npcEvent;

    [HideInInspector]
    public EventTriggerNpc npcTriggerEvent;

    /// <summary>
    /// While true, the schedule is not stepped, Interact opens the talk UI instead of triggering
    /// events, and canResumePlan reads false.
    /// </summary>
    private bool forcePlan;

    /// <summary>
    /// Depth and offset added by ApplyEventOverrideOffset. They are kept so that
    /// RemoveEventOverrideOffset can subtract exactly the same amounts.
    /// </summary>
    [HideInInspector]
    public float currentDepth;

    [HideInInspector]
    public Vector2 currentOffset;

    private NPCDialogRoom npcDialogRoom;

    protected bool _onInteract;

    [SerializeField]
    private GameObject extraInfo;

    [SerializeField]
    private SpriteAnimator upsetFX;

    /// <summary>
    /// Set by Show(false) or IsPause. CharacterUpdate does nothing while it is true, so every timer
    /// and wait freezes with it.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// Sets the NPC up once. It registers with NPCManager, builds the runtime data, helpers and
    /// waypoint pool, and starts the NPC idle, facing down.
    /// </summary>
    protected override void Awake()
    {
        NPCManager.REGISTER(this);

        // npcDatas is built before anything else, because GetNpcID, the speed level and the bubble
        // text all read it.
        npcDatas = new NPCDatas();
        npcDatas.ClonePlan(npcDataSO);
        npcDatas.Init();

        characterFootStep.INIT(this);

        npcShadow = transform.Find("NPC_SHADOW").gameObject;
        npcDialogRoom = new NPCDialogRoom();

        npcTriggerEvent = gameObject.AddComponent<EventTriggerNpc>();
        // The trigger component is added at runtime and given the id read from npcDatas.
        npcTriggerEvent.INIT(GetNpcID);

        this.npcEvent = new NPCEvent();
        this.npcEvent.INIT(this);
        // Event start is routed to OnEventStart, which clears the blocking state and restores the
        // normal speed.
        this.npcEvent.OnEventStart = new EventHandler(this.OnEventStart);

        // Walking speed comes from the speed level in the NPC's data. ignoringPlayer later scales
        // it by 1.5 and then resets it from this same source.
        this.moveSpeed = NPCManager.GET_MOVEMENT_SPEED(this.npcDatas.GetNpcMovementSpeedLevel);
        rayDistance = 30f;
        // The blocking and sight rays only hit colliders on the MainCharacter layer.
        rayLayerMask = 1 << LayerMask.NameToLayer("MainCharacter");
        // Mask with both the interactive-object layer and the door layer set.
        objectLayerMask = (1 << LayerMask.NameToLayer(StaticText.LAYER_INTERACTIVE_OBJ) | (1 << LayerMask.NameToLayer(StaticText.LAYER_DOOR)));

        // Depth follows height: z is y / 10, the same rule used by SetPosition and when a waypoint
        // is reached. For example, y = 250 gives z = 25.
        Vector3 temp = this.transform.localPosition;
        float temp2 = temp.y / 10;
        temp.z = temp2;

        todayGreet = false;

        this.transform.localPosition = temp;

        npcBubbleText.Set(this.npcDatas);
        cType = CharacterIDEnum.CharacterType.NPC;
        this.SetDirection(GlobalEnum.Direction.Bottom);

        characterAnimation.INIT(this);
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);

        // The pool is filled once here, and CloneWaypoint later overwrites these same objects for
        // each plan.
        waypointList = new List<NPCWaypoint>();

        NPCWaypoint temp3 = null;
        for(int i = 0; i<WAYPOINT_POOL_CNT; i++) 
        {
            temp3 = new NPCWaypoint();
            temp3.Reset();
            this.waypointList.Add(temp3);
        }

        STOP_SCHEDULE = false;
        this.firstPlan = false;
        this.npcActivityState = NPCEnum.NpcActivityState.IDLE;

        // The upset effect starts hidden and is shown only while ignoringPlayer is true.
        if(upsetFX != null)
        {
            upsetFX.gameObject.SetActive(false);
        }

        // Each new destination reported by the base class goes to OnDestpointChange, which builds
        // the ActionStep that walks to it.
        OnDestPointChange += OnDestpointChange;
    }

    /// <summary>
    /// Per-frame tick. The schedule step and the seat or bench waits run before the greeting check.
    /// The stop and ignore countdowns run last, after anything this frame that may have set them.
    /// </summary>
    public override void CharacterUpdate()
    {
        if(isPause)
        {
            return;
        }

        characterAnimation.UPDATE(currentDirection);
        this.npcBubbleText.BubbleTextUpdate();
        this.SchedulePlanUpdate();
        this.ActivityStateUpdate();

        if (CheckPlayerOnSight)
        {
            this.GreetPlayer();
        }

        this.StopByPlayerUpdate();
        IgnoringPlayerUpdate();
    }



    /// <summary>
    /// Steps one frame along each axis by speedX or speedY times deltaTime. _x and _y are expected
    /// to be -1, 0 or 1; any other value leaves that axis still. An axis whose ray hits a character
    /// is not moved.
    /// </summary>
    protected override void Move(float _x, float _y)
    {
        this.rayDirection.Set(_x, _y);

        float x = base.gameObject.transform.localPosition.x;
        float y = base.gameObject.transform.localPosition.y;

        if (!this.CheckRayX)
        {
            if (_x == 1)
            {
                x = base.gameObject.transform.localPosition.x + (this.speedX * Time.deltaTime);
            }
            else if (_x == -1)
            {
                x = base.gameObject.transform.localPosition.x - (this.speedX * Time.deltaTime);
            }
        }

        if (!this.CheckRayY)
        {
            if (_y == 1)
            {
                y = base.gameObject.transform.localPosition.y + (this.speedY * Time.deltaTime);
            }
            else if (_y == -1)
            {
                y = base.gameObject.transform.localPosition.y - (this.speedY * Time.deltaTime);
            }
        }

        // The walk animation and WALK state are set only when neither axis is blocked and the NPC
        // is not stopped for the player. Facing is left alone during events.
        if (!this.CheckRayX && !this.CheckRayY && !this.stopByPlayer)
        {
            this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Walk, true);
            this.npcActivityState = NPCEnum.NpcActivityState.WALK;

            if (!ChemistEventManager.ON_EVENT)
            {
                this.SetFacingDirection();
            }
        }

        // While the NPC is stopped for the player, the position is not written and footsteps are
        // not updated.
        if (this.stopByPlayer)
        {
            return;
        }
        // ZDiv comes from the base class and turns the new y into depth.
        float z = y / base.ZDiv;
        base.gameObject.transform.localPosition = new Vector3(x, y, z);

        // Zero input resets the footstep sound, and any movement plays it.
        if (_x == 0 && _y == 0)
        {
            this.characterFootStep.RESET_FOOTSTEP();
        }
        else
        {
            this.characterFootStep.PLAY_FOOTSTEP();
        }
    }

    /// <summary>
    /// Same per-axis step as Move, but it plays the BATH loop instead of walking. It does not check
    /// stopByPlayer, so a bathing NPC keeps moving on any axis whose ray is clear.
    /// </summary>
    protected override void MoveBath(float _x, float _y)
    {
        this.rayDirection.Set(_x, _y);

        float x = base.gameObject.transform.localPosition.x;
        float y = base.gameObject.transform.localPosition.y;

        if (!this.CheckRayX)
        {
            if (_x == 1)
            {
                x = base.gameObject.transform.localPosition.x + (this.speedX * Time.deltaTime);
            }
            else if (_x == -1)
            {
                x = base.gameObject.transform.localPosition.x - (this.speedX * Time.deltaTime);
            }
        }

        if (!this.CheckRayY)
        {
            if (_y == 1)
            {
                y = base.gameObject.transform.localPosition.y + (this.speedY * Time.deltaTime);
            }
            else if (_y == -1)
            {
                y = base.gameObject.transform.localPosition.y - (this.speedY * Time.deltaTime);
            }
        }

        if (!this.CheckRayX && !this.CheckRayY)
        {
            this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.BATH, true);
        }

        float z = y / base.ZDiv;
        base.gameObject.transform.localPosition = new Vector3(x, y, z);

        if (_x == 0 && _y == 0)
        {
            this.characterFootStep.RESET_FOOTSTEP();
        }
        else
        {
            this.characterFootStep.PLAY_FOOTSTEP();
        }
    }

    /// <summary>
    /// Picks the plan that should be running now. An away NPC always gets its out plan and is moved
    /// onto that plan's first waypoint. Otherwise NPCDatas chooses a plan by the hour and the day
    /// id.
    /// </summary>
    protected virtual NPCPlan GetPlan()
    {
        if (npcDatas.GetHealthData.isAway)
        {
            // The comparison is done as Vector2, so only x and y must match. Assigning the Vector2
            // to position sets z to 0.
            if ((Vector2)transform.position != npcDatas.GetOutPlan.npcWaypointList[0].WAYPOINT_POSITION)
            {
                transform.position = npcDatas.GetOutPlan.npcWaypointList[0].WAYPOINT_POSITION;
            }

            return npcDatas.GetOutPlan;
        }

        return npcDatas.GetPlan(TimeManager.GET_TIME_IN_HOUR_FLOAT, TimeManager.GET_DAY_ID);
    }

    protected virtual void FindSchedule()
    {
    }

    private void SetDestWaypoint(NPCWaypoint _destWaypoint)
    {
        destPoint = _destWaypoint;
    }

    /// <summary>
    /// Rebuilds the NPC's place inside the active plan from the clock, so it can pick up mid-plan.
    /// It acts only when the active plan differs from currentPlan; ResetCurrentPlan nulls
    /// currentPlan to force this. It reloads the waypoints, finds the leg the current time falls
    /// in, and then either inserts an interpolated waypoint partway along that leg or adjusts the
    /// waypoint's wait or fade progress. The NPC is then placed there unless firstPlan is set.
    /// </summary>
    private void ResumeSchedule()
    {
        firstPlan = false;
        NPCPlan activePlan = GetPlan();
        if (this.currentPlan != activePlan && activePlan != null)
        {
            if (!npcShadow.activeSelf)
            {
                npcShadow.SetActive(true);
            }

            this.currentPlan = activePlan;
            this.lastActivePlan = activePlan;
            npcDatas.LastPlan = lastActivePlan;
            this.CloneWaypoint();



            // Sick plans put the first waypoint on a free camp bed. A zero vector from GetEmptyBed
            // means no bed was found, and the plan's position is kept.
            if (currentPlan.name.Contains("SICK"))
            {
                Vector3 pos = CampTentManager.GetEmptyBed(GetNpcID);
                if (pos != Vector3.zero)
                {
                    waypointList[0].WAYPOINT_POSITION = pos;
                }
            }

            NPCWaypoint tempWaypoint = new NPCWaypoint();
            int targetIndex = -1;

            // Before today's plan has started, no time reconstruction is done and the NPC goes
            // straight to the plan's last waypoint.
            if (!this.npcDatas.IsTodayPlanStarted)
            {
                targetIndex = this.currentPlan.npcWaypointList.Count - 1;
            }
            else
            {
                // Each waypoint i owns a window that starts at its departure time and lasts for
                // its own travel time plus its wait. The departure time is the plan start plus
                // every earlier leg. For example, with departure 10.0, travel 0.5 and wait 0.25,
                // any time from 10.0 up to 10.75 selects i.
                for (int i = 0; i < this.currentPlan.npcWaypointList.Count; i++)
                {
                    if (TimeManager.GET_TIME_IN_HOUR_FLOAT >= this.WaypointDepartTime(i, this.currentPlan) && TimeManager.GET_TIME_IN_HOUR_FLOAT < this.WaypointDepartTime(i, this.currentPlan) + this.WaypointMoveTimeIndex(i, this.currentPlan.npcWaypointList)[0] + this.WaypointMoveTimeIndex(i, this.currentPlan.npcWaypointList)[1])
                    {
                        targetIndex = i;
                        break;
                    }
                }

                // If the time is past every window, the NPC belongs at the last waypoint.
                if (targetIndex == -1)
                {
                    targetIndex = (this.currentPlan.npcWaypointList.Count - 1);
                }

                this.currentWaypointID = targetIndex;
                // temp is how far the clock is into the chosen leg, in the same units as the
                // schedule's hour times.
                float temp = TimeManager.GET_TIME_IN_HOUR_FLOAT - this.WaypointDepartTime(targetIndex, this.currentPlan);
                this.timeElapsed = 0f;

                if (targetIndex > currentPlan.npcWaypointList.Count)
                {
                    Debug.LogError(targetIndex);
                }

                float ratio = 0;
                switch (this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_TYPE)
                {
                    case WaypointEnum.WaypointType.IDLE:
                    case WaypointEnum.WaypointType.MOVE:
                    case WaypointEnum.WaypointType.RUN:
                        // While the NPC is still inside the travel part of the leg, a MOVE
                        // waypoint is inserted at the chosen index. It sits between the previous
                        // and target waypoints at the fraction of travel already done. The real
                        // target shifts one index on, and waypointCnt grows by one. For example,
                        // travel 0.2 and temp 0.05 give ratio 0.25, a quarter of the way along.
                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];

                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }
                        else
                        {
                            // Inside the wait part, the stored wait time is multiplied by temp
                            // divided by the wait share of the window.
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[1];
                            this.waypointList[targetIndex].WAYPOINT_WAIT_TIME *= ratio;
                        }

                        break;
                    // SIT, INTERACT_WITH_OBJECT, SLEEP and NAP only handle the travel part, in the
                    // same way as a move. Arriving during the wait leaves the waypoint unchanged.
                    case WaypointEnum.WaypointType.SIT:
                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];

                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }

                        break;
                    // FADE_IN has no travel time, so the elapsed share of its fade window becomes
                    // timeElapsed as the same share of stateLength.
                    case WaypointEnum.WaypointType.FADE_IN:
                        ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[1];
                        this.timeElapsed = ratio * this.stateLength;
                        break;
                    // FADE_OUT interpolates like a move while travelling, and otherwise resumes
                    // its fade progress like FADE_IN.
                    case WaypointEnum.WaypointType.FADE_OUT:
                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];

                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }
                        else
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[1];
                            this.timeElapsed = ratio * this.stateLength;
                        }
                        break;
                    // A WORK waypoint resets the route index to 0, or rolls a weighted route when
                    // the plan marks its work as chance-based. It then loads that route and enters
                    // MOVING toward the route's first point.
                    case WaypointEnum.WaypointType.WORK:

                        this.workIndex = 0;
                        workPointList.Clear();
                        if (this.currentPlan.npcWorkIsChance)
                        {
                            this.workIndex = RollWorkIndex();
                        }

                        this.LoadWorkWaypoint(this.workIndex);

                        this.workState = WorkState.MOVING;
                        this.SetDestWaypoint(this.workPointList[0].workWaypoint);

                        break;
                    case WaypointEnum.WaypointType.INTERACT_WITH_OBJECT:
                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];
                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }

                        break;
                    case WaypointEnum.WaypointType.SLEEP:

                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];
                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }

                        break;
                    case WaypointEnum.WaypointType.NAP:
                        if (temp < this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0])
                        {
                            ratio = temp / this.WaypointMoveTimeIndex(targetIndex, this.currentPlan.npcWaypointList)[0];
                            tempWaypoint.WAYPOINT_POSITION = Vector2.Lerp(this.currentPlan.npcWaypointList[targetIndex - 1].WAYPOINT_POSITION, this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_POSITION, ratio);
                            tempWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.MOVE;
                            tempWaypoint.WAYPOINT_DIRECTION = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_DIRECTION;
                            tempWaypoint.WAYPOINT_SPEED = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_SPEED;
                            tempWaypoint.WAYPOINT_WAIT_TIME = this.currentPlan.npcWaypointList[targetIndex].WAYPOINT_WAIT_TIME;

                            this.waypointList.Insert(targetIndex, tempWaypoint);
                            this.waypointCnt++;
                        }

                        break;
                }
            }

            // A MOVE waypoint at the last index becomes IDLE with no wait, so the plan ends with
            // the NPC standing rather than walking on.
            if (targetIndex == this.waypointCnt - 1 && this.waypointList[targetIndex].WAYPOINT_TYPE == WaypointEnum.WaypointType.MOVE)
            {
                this.waypointList[targetIndex].WAYPOINT_TYPE = WaypointEnum.WaypointType.IDLE;
                this.waypointList[targetIndex].WAYPOINT_WAIT_TIME = 0f;
            }
            this.SetDestWaypoint(this.waypointList[targetIndex]);
            this.lastActiveWaypoint = this.waypointList[targetIndex];

            this.SetNPCMoveSpeed();

            // The field is taken from the last FADE_IN waypoint before the resumed index, or from
            // the plan's initial field if there is none.
            NPCWaypoint fadeIn = this.waypointList.GetRange(0, targetIndex).FindLast(x => x.WAYPOINT_TYPE == WaypointEnum.WaypointType.FADE_IN);
            if (fadeIn == null)
            {
                this.currentFieldID = this.currentPlan.GetInitialField;
            }
            else
            {
                this.currentFieldID = fadeIn.GetCurrentField;
            }


            // A MOVE destination becomes IDLE with no idle delay.
            if (destPoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.MOVE)
            {
                destPoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.IDLE;
                idleDelay = 0f;
            }


            stateLength = 0.5f;
            this.SetWaypoint(targetIndex);
            this.currentWaypointID = targetIndex;

            if (this.chairObject == null)
            {
                this.SetFacingDirection();
            }

            this.SetNPCMoveSpeed();

            // Unless firstPlan is already set, the NPC is placed straight on the destination, with
            // z from y / 10. A seated NPC keeps its seat position.
            if (!this.firstPlan)
            {
                Vector3 npos = new Vector3(this.destPoint.WAYPOINT_POSITION.x, this.destPoint.WAYPOINT_POSITION.y, this.destPoint.WAYPOINT_POSITION.y / 10f);
                
                if (this.npcActivityState != NPCEnum.NpcActivityState.SIT && this.npcActivityState != NPCEnum.NpcActivityState.SIT_ACTION)
                {
                    this.transform.position = npos;
                }

                // DEFAULT plans leave firstPlan false, so the next plan change teleports again.
                // Any other plan sets it.
                if (this.currentPlan.name.Contains("DEFAULT"))
                {
                    this.firstPlan = false;
                }
                else
                {
                    this.firstPlan = true;
                }
            }

            // The seat and nap are released. The work state is cleared unless the destination is a
            // WORK waypoint.
            this.ResetSeat();
            if (destPoint.WAYPOINT_TYPE != WaypointEnum.WaypointType.WORK)
            {
                workState = WorkState.NONE;
            }
            this.ResetNap();

            // A bath plan resumed at its last waypoint starts the bath loop at once.
            if(this.currentPlan.GetPlanType == NPCEnum.NPCPlanType.BATH && targetIndex == this.waypointCnt - 1)
            {
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.BATH, true);
            }

            OnGetNewPlan();
        }

        // Before today's plan has started, firstPlan is forced back to false, so a later call
        // teleports again.
        if (!npcDatas.IsTodayPlanStarted)
        {
            this.firstPlan = false;
        }

        this.resumingPlan = false;
    }


    /// <summary>
    /// Switches plans as the schedule moves on. Sick or away NPCs are forced onto the sick plan on
    /// every call unless they are already asleep. Otherwise, the plan from GetActivePlan replaces
    /// the current one only when it differs, and it starts from its first waypoint. When no plan
    /// has started yet, the sleep plan is forced once.
    /// </summary>
    public void CheckNextPlan()
    {
        if (this.todayPlanList == null)
        {
            return;
        }

        if (npcDatas.GetHealthData.isSick || npcDatas.GetHealthData.isAway)
        {
            if (npcActivityState != NPCEnum.NpcActivityState.SLEEP)
            {
                SetPlan(npcDatas.GetSickPlan, true);
            }
            return;
        }

        NPCPlan activePlan = GetActivePlan;

        if (activePlan == this.currentPlan)
        {
            return;
        }

        if (activePlan != null)
        {
            this.SetPlan(activePlan);
        }
        else if (this.currentPlan != npcDatas.GetSleepPlan)
        {
            this.SetPlan(npcDatas.GetSleepPlan, true);
        }
    }

    /// <summary>
    /// Works like CheckNextPlan but always forces the new plan, so the NPC jumps to that plan's
    /// last waypoint. It reapplies the plan even if it is already current. Only the sick flag, not
    /// the away flag, selects the sick plan here.
    /// </summary>
    public virtual void SkipToNextPlan()
    {
        if (npcDatas.GetHealthData.isSick)
        {
            SetPlan(npcDatas.GetSickPlan, true);
            return;
        }

        NPCPlan activePlan = GetActivePlan;
        float currentTime = TimeManager.GET_TIME_IN_HOUR_SCHEDULE;

        if (activePlan != null)
        {
            SetPlan(activePlan, true);
        }
        else
        {
            SetPlan(npcDatas.GetSleepPlan, true);
        }
    }

    /// <summary>
    /// Starts a plan from its first waypoint; a null plan is ignored. It reloads the pooled
    /// waypoints and resets the destination, timers, speed and field. It leaves every dialog room
    /// holding this NPC, releases any seat and nap, clears event callbacks and the work state, and
    /// then calls OnGetNewPlan. With _force, the NPC is instead put on the plan's last waypoint, or
    /// on a free bed when sick or away.
    /// </summary>
    public virtual void SetPlan(NPCPlan _plan, bool _force = false)
    {
        if (_plan == null)
        {
            return;
        }

        currentPlan = _plan;
        ON_WORK = false;
        this.CloneWaypoint();
        this.SetDestWaypoint(this.waypointList[0]);
        this.currentFieldID = currentPlan.GetInitialField;
        // A MOVE first waypoint becomes IDLE with no idle delay.
        if (destPoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.MOVE)
        {
            destPoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.IDLE;
            idleDelay = 0f;
        }
        this.timeElapsed = 0f;
        // stateLength starts at 0.5 for every plan, and ExtendPatrolWait adds to it.
        this.stateLength = 0.5f;

        if (!npcShadow.activeSelf)
        {
            npcShadow.SetActive(true);
        }
        this.SetWaypoint(0);
        this.currentWaypointID = 0;
        this.SetFacingDirection();
        this.SetNPCMoveSpeed();

        // leave dialogroom
        List<DialogRoom> rooms = DialogRoomManager.FIND_ROOM_WITH_NPC(this);
        foreach (DialogRoom room in rooms)
        {
            room.LeaveDialogRoom(this);
        }

        if(npcDialogRoom.isInDialogRoom)
        {
            npcDialogRoom.isInDialogRoom = false;
        }

        RemoveScheduleOverrideOffset();

        if (!this.firstPlan)
        {
            Vector3 pos = new Vector3(this.destPoint.WAYPOINT_POSITION.x, this.destPoint.WAYPOINT_POSITION.y, this.destPoint.WAYPOINT_POSITION.y / 10f);

            this.transform.position = pos;

            if (this.currentPlan.name.Contains("DEFAULT"))
            {
                this.firstPlan = false;
            }
            else
            {
                this.firstPlan = true;
            }
        }

        npcDialogRoom.Reset(this);
        ResetSeat();
        ResetNap();
        // Restores full opacity in case a fade left the sprite transparent.
        ForceSetSpriteAlpha(1f);

        // Speed is reset from the speed level, which undoes the 1.5x boost applied while ignoring
        // the player.
        moveSpeed = NPCManager.GET_MOVEMENT_SPEED(npcDatas.GetNpcMovementSpeedLevel);
        SetNPCMoveSpeed();
        this.npcEvent.Reset();
        workState = WorkState.NONE;

        OnGetNewPlan();

        // Forced: jump to the last waypoint. Here destPoint is taken from the plan's own list, not
        // from the pooled entry.
        if (_force)
        {
            currentWaypointID = waypointCnt - 1;
            destPoint = currentPlan.npcWaypointList[currentWaypointID]; 
            
            // Sick NPCs go to a free camp bed and away NPCs to a free clinic bed. The bed position
            // overwrites pooled waypoint 0, which becomes the destination. A zero vector means no
            // bed was found, and the last waypoint is kept.
            if (npcDatas.GetHealthData.isSick)
            {
                Vector3 bedPos = CampTentManager.GetEmptyBed(GetNpcID);
                if (bedPos != Vector3.zero)
                {
                    waypointList[0].WAYPOINT_POSITION = bedPos;

                    destPoint = waypointList[0];
                }
            }
            else if (npcDatas.GetHealthData.isAway)
            {
                Vector3 bedPos = CampTentManager.GetMatheoClinicEmptyBed(GetNpcID);
                if (bedPos != Vector3.zero)
                {
                    waypointList[0].WAYPOINT_POSITION = bedPos;

                    destPoint = waypointList[0];
                }
            }

            // SetPosition snaps the NPC onto the chosen point, with z from y / 10.
            this.SetWaypoint(currentWaypointID);
            SetPosition(destPoint.WAYPOINT_POSITION);
        }
    }
    #region SetPlanWatefall
    /// <summary>
    /// Returns the clock time at which the NPC sets off toward waypoint index: the plan's start
    /// plus the travel and wait of every earlier waypoint. For example, start 8, waypoint 0 with
    /// [0, 0.5] and waypoint 1 with [1, 0.5] give 10 for index 2.
    /// </summary>
    private float WaypointDepartTime(int index, NPCPlan npcPlans)
    {
        float num = npcPlans.planStartTime;
        for (int i = 0; i < index; i++)
        {
            num += this.WaypointMoveTimeIndex(i, npcPlans.npcWaypointList)[0];
            num += this.WaypointMoveTimeIndex(i, npcPlans.npcWaypointList)[1];
        }

        return num;
    }

    /// <summary>
    /// Returns [travel, wait] for one waypoint. Travel is the distance from the previous waypoint
    /// divided by this waypoint's speed, and 0 for index 0. Wait is the stored wait for IDLE, 0.5
    /// for FADE_IN and FADE_OUT, and 0 otherwise; FADE_IN also has no travel. Both values are
    /// divided by 45. For example, a MOVE waypoint 90 units from the previous one at speed 2 gives
    /// 45 / 45 = 1 travel and 0 wait. Speed is a divisor, so a speed of 0 gives an infinite or NaN
    /// travel time.
    /// </summary>
    private float[] WaypointMoveTimeIndex(int index, List<NPCWaypoint> waypointList)
    {
        float[] result = new float[2];
        float num;

        if (index == 0)
        {
            num = 0f;
        }
        else
        {
            num = Vector2.Distance(waypointList[index - 1].WAYPOINT_POSITION, waypointList[index].WAYPOINT_POSITION);
        }

        float num2 = 0f;
        float num3 = num / waypointList[index].WAYPOINT_SPEED;

        switch (waypointList[index].WAYPOINT_TYPE)
        {
            case WaypointEnum.WaypointType.IDLE:
                if (waypointList[index].WAYPOINT_TYPE == WaypointEnum.WaypointType.IDLE)
                {
                    num2 = waypointList[index].WAYPOINT_WAIT_TIME;
                }
                else
                {
                    num2 = 0;
                }
                break;
            case WaypointEnum.WaypointType.FADE_IN:
                num3 = 0;
                num2 = 0.5f;
                break;
            case WaypointEnum.WaypointType.FADE_OUT:
                num2 = 0.5f;
                break;
        }

        result[0] = num3 / 45f;
        result[1] = num2 / 45f;

        return result;
    }

    #endregion

    #region ExecuteWaypoint
    /// <summary>
    /// Advances the current ActionStep by one frame: the event step during events, the schedule
    /// step otherwise. Nothing runs when there is no destination, when the destination has zero
    /// speed at the origin, or, outside events, when the NPC already holds a chair at a SIT
    /// destination.
    /// </summary>
    private void RunWaypoint()
    {
        if (destPoint == null || (destPoint.WAYPOINT_SPEED == 0 && destPoint.WAYPOINT_POSITION == Vector2.zero) || ((!npcEvent.onEvent && destPoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.SIT) && this.chairObject != null))
        {
            return;
        }

        if (npcEvent.onEvent)
        {
            if (currentNPCAction != null)
            {
                currentNPCAction.StepUpdateEvent();
            }
        }
        else if (currentNPCAction != null)
        {
            currentNPCAction.StepUpdate();
        }
        
        // errorCheck, raised by WalkToWaypoint after a long-distance snap, is cleared on the next
        // run.
        if(errorCheck)
        {
            if (GetNpcID == NPCEnum.NpcID.DEV || GetNpcID == NPCEnum.NpcID.DAN)
            {
                errorCheck = false;
                return;
            }

            errorCheck = false;
        }
    }

    /// <summary>
    /// Loads currentPlan's waypoints into the pooled objects with Clone and sets waypointCnt to the
    /// plan's count. Without a plan it does nothing. Pooled entries past the count keep their old
    /// data.
    /// </summary>
    private void CloneWaypoint()
    {
        if (currentPlan == null) return;

        int temp = currentPlan.npcWaypointList.Count;
        for (int i = 0; i<WAYPOINT_POOL_CNT; i++) 
        {
            if (i >= temp) { break; }

            this.waypointList[i].Clone(this.currentPlan.npcWaypointList[i]);

        }
        this.waypointCnt = temp;
    }

    /// <summary>
    /// Tells the animator which waypoint type the NPC is on.
    /// </summary>
    private void SetWaypoint(int index)
    {
        this.characterAnimation.waypointType = this.waypointList[index].WAYPOINT_TYPE;
    }

    /// <summary>
    /// Hides or shows the NPC and pauses or resumes its per-frame update with it. The call is
    /// ignored while the NPC is in an event.
    /// </summary>
    public void Show(bool isShow)
    {
        if (!npcEvent.onEvent)
        {
            isPause = !isShow;
            gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Makes a single event waypoint the whole route, as index 0 of a count of 1. Reaching it
    /// therefore ends the path at once and raises the event reach callback. The speed is the
    /// waypoint's own, or the NPC's normal speed when that is 0. isReversed uses
    /// SetReverseFacingDirection instead of SetFacingDirection.
    /// </summary>
    public override void SetEventWaypoint(NPCWaypoint _waypoint, bool _isNextMove, bool isReversed)
    {
        currentWaypointID = 0;
        waypointCnt = 1;
        SetDestWaypoint(_waypoint);
        idleDelay = _waypoint.WAYPOINT_WAIT_TIME;
        float x;
        x = ((_waypoint.WAYPOINT_SPEED == 0f) ? NPCManager.GET_MOVEMENT_SPEED(this.npcDatas.GetNpcMovementSpeedLevel) : _waypoint.WAYPOINT_SPEED);
        this.moveSpeed = ((x == 0) ? NPCManager.GET_MOVEMENT_SPEED(this.npcDatas.GetNpcMovementSpeedLevel) : x);

        SetNPCMoveSpeed();

        if (!isReversed)
        {
            SetFacingDirection();
        }
        else
        {
            SetReverseFacingDirection();
        }
    }

    /// <summary>
    /// Sets per-axis speeds so that both axes arrive together. The longer axis moves at moveSpeed,
    /// and the shorter axis is slowed to its distance over the travel time. For example, 100 across
    /// and 40 up with a travel time of 2 gives speedY 20. Equal distances leave both axes at
    /// moveSpeed.
    /// </summary>
    public void SetNPCMoveSpeed()
    {
        speedX = moveSpeed;
        speedY = moveSpeed;

        if (CheckXDistToWaypoint > CheckYDistToWaypoint)
        {
            speedY = CheckYDistToWaypoint / GetWaypointTravelTime;
        }
        else if (CheckXDistToWaypoint < CheckYDistToWaypoint)
        {
            speedX = CheckXDistToWaypoint / GetWaypointTravelTime;
        }
    }

    /// <summary>
    /// Called when the ActionStep reaches destPoint. If waypoints remain, it makes the next one the
    /// destination with its wait, speed, animation type and facing, and loads a work route if it is
    /// a WORK waypoint. After the last waypoint, it fires the event reach callback during events,
    /// or OnNPCArrive otherwise.
    /// </summary>
    private void OnWaypointReach()
    {
        ++this.currentWaypointID;
        if (this.currentWaypointID < this.waypointCnt)
        {
            // destPoint is still the waypoint just reached, so the NPC is placed exactly on it
            // before moving on.
            this.transform.localPosition = new Vector3(destPoint.WAYPOINT_POSITION.x, destPoint.WAYPOINT_POSITION.y, destPoint.WAYPOINT_POSITION.y / 10);

            if (currentWaypointID == waypointCnt - 1 && waypointList[currentWaypointID].WAYPOINT_TYPE == WaypointEnum.WaypointType.MOVE)
            {
                waypointList[currentWaypointID].WAYPOINT_TYPE = WaypointEnum.WaypointType.IDLE;
                waypointList[currentWaypointID].WAYPOINT_WAIT_TIME = 0;
            }

            this.SetDestWaypoint(this.waypointList[this.currentWaypointID]);
            this.lastActiveWaypoint = this.waypointList[this.currentWaypointID];
            this.idleDelay = destPoint.WAYPOINT_WAIT_TIME;
            this.timeElapsed = 0f;
            SetNPCMoveSpeed();

            this.SetWaypoint(this.currentWaypointID);
            // Facing is not changed for FADE_IN waypoints.
            if (this.destPoint.WAYPOINT_TYPE != WaypointEnum.WaypointType.FADE_IN)
            {
                this.SetFacingDirection();
            }

            if (destPoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.WORK)
            {
                this.workIndex = 0;
                workPointList.Clear();
                if (this.currentPlan.npcWorkIsChance)
                {
                    this.workIndex = RollWorkIndex();
                }

                this.LoadWorkWaypoint(this.workIndex);

                this.workState = WorkState.MOVING;
                this.SetDestWaypoint(this.workPointList[0].workWaypoint);
            }
        }
        else
        {
            if (npcEvent.onEvent)
            {
                var temp = npcEvent.OnEventWaypointReach;
                temp?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                this.OnNPCArrive();
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears the bed's occupant and drops the reference, if the NPC holds a bed.
    /// </summary>
    public void ResetSleep()
    {
        if (bedObject != null)
        {
            bedObject.GetNpcOnBed = null;
            bedObject = null;
        }
    }
    /// <summary>
    /// Hook for subclasses to start the pose at a work point. Sitting work types first take the
    /// first non-null nearby chair, if it is empty and the NPC is idle or walking. Other types face
    /// dir, with None treated as Bottom. The animation value picks the clip and state: IDLE also
    /// faces the route's last point, SIT sits, and ACTION1 to ACTION15 give SIT_ACTION under
    /// SIT_ANIM and ACTION otherwise.
    /// </summary>
    protected virtual void DoWorkAfterReach(WaypointEnum.WorkType workType, NPCEnum.NPCPlanType animation, GlobalEnum.Direction dir = GlobalEnum.Direction.Bottom)
    {
        if (workType == WaypointEnum.WorkType.SIT_ANIM || workType == WaypointEnum.WorkType.SIT)
        {
            if (this.npcActivityState == NPCEnum.NpcActivityState.IDLE || this.npcActivityState == NPCEnum.NpcActivityState.WALK)
            {
                List<ChairObject> chairs = this.GetInteractiveObject<ChairObject>();

                if (chairs.Count > 0)
                {
                    ChairObject chair = chairs.First(x => x != null);

                    if (chair != null)
                    {
                        if (chair.IsEmpty)
                        {
                            this.Sit(chair);
                            this.npcActivityState = NPCEnum.NpcActivityState.SIT;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }


        if (dir == GlobalEnum.Direction.None)
        {
            dir = GlobalEnum.Direction.Bottom;
        }

        if (workType != WaypointEnum.WorkType.SIT && workType != WaypointEnum.WorkType.SIT_ANIM)
        {
            SetDirection(dir);
        }

        switch (animation)
        {
            case NPCEnum.NPCPlanType.IDLE:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, dir, true);
                this.npcActivityState = NPCEnum.NpcActivityState.IDLE;
                this.SetDirection(workPointList.Last().workWaypoint.WAYPOINT_DIRECTION);
                break;
            case NPCEnum.NPCPlanType.SIT:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sit, true);
                this.npcActivityState = NPCEnum.NpcActivityState.SIT;
                break;
            case NPCEnum.NPCPlanType.ACTION1:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION1, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION2:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION2, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION3:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION3, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION4:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION4, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION5:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION5, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION6:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION6, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION7:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION7, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION8:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION8, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION9:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION9, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION10:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION10, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION11:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION11, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION12:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION12, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION13:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION13, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION14:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION14, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
            case NPCEnum.NPCPlanType.ACTION15:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION15, true);
                this.npcActivityState = workType == WaypointEnum.WorkType.SIT_ANIM ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                break;
        }
    }

    /// <summary>
    /// Seats the NPC at the end of a route, then advances with OnWaypointReach once a chair is
    /// taken. It keeps walking while the waypoint is not reached and more than one waypoint exists.
    /// Chairs are tried in order: the saved tempChairObject if still nearby, the chair behind guid,
    /// the nearby chair named sitString, then every nearby chair in turn. Sit may return false and
    /// start a wait instead.
    /// </summary>
    private void NPCSit(GuidReference guid = null, string sitString = "")
    {
        if (this.npcActivityState == NPCEnum.NpcActivityState.SIT)
        {
            return;
        }

        if (!this.waypointReach && this.waypointCnt > 1)
        {
            this.MoveToWaypoint();
            return;
        }

        List<ChairObject> chairObjects = this.GetInteractiveObject<ChairObject>();

        // A saved chair that is no longer among the nearby chairs is dropped.
        if (!chairObjects.Contains(tempChairObject))
        {
            tempChairObject = null;
        }

        if (tempChairObject != null)
        {
            // tempChairObject is cleared before sitting, so it is tried only once.
            ChairObject tempChair = tempChairObject;
            this.tempChairObject = null;
            if (tempChair == null) return;

            if (Sit(tempChair))
            {
                this.OnWaypointReach();
            }
            return;
        }

        if (guid.gameObject != null)
        {
            ChairObject chair = guid.gameObject.GetComponent<ChairObject>();

            if (chair == null) return;

            if (Sit(chair))
            {
                OnWaypointReach();
            }

            return;
        }

        if(chairObjects.Count > 0)
        {
            ChairObject chair = chairObjects.Find(x => x.name == sitString);

            if(chair != null)
            {
                ChairObject choosenChair = null;
                choosenChair = chair;

                if (Sit(choosenChair))
                {
                    OnWaypointReach();
                    return;
                }
            }

            for(int i = 0; i < chairObjects.Count; i++)
            {
                ChairObject choosenChair = null;

                if (chairObjects[i] == null)
                {
                    continue;
                }

                choosenChair = chairObjects[i];

                if (Sit(choosenChair))
                {
                    OnWaypointReach();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Puts the NPC in a chair and returns whether it sat. During events, only an empty event chair
    /// is accepted. Otherwise the chair is remembered and the wait timer reset. If someone else
    /// holds it, the NPC stands at the chair's wait position facing up, sets waitForSit and returns
    /// false. On success the shadow hides and any parent bench is recorded.
    /// </summary>
    public override bool Sit(ChairObject chair)
    {
        if (npcEvent.onEvent)
        {
            if (ChemistEventPlayer.Instance.IsEmptyChairEvent(chair))
            {
                SitEvent(chair);
                return true;
            }
            return false;
        }

        this.chairObject = chair;
        this.waitForSeatDelay = 0f;
        if (!chair.IsEmpty && chair.Character != this)
        {
            this.waitForSit = true;
            this.transform.position = chair.GetNPCWaitPosition;
            this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, GlobalEnum.Direction.Top, true);
            return false;
        }

        this.chairObject.Set(this, Vector3.zero);
        this.npcShadow.SetActive(false);

        BenchObject bench = this.chairObject.GetComponentInParent<BenchObject>();

        if (bench != null)
        {
            this.benchObject = bench;
        }

        this.npcActivityState = NPCEnum.NpcActivityState.SIT;
        this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sit, true);

        return true;
    }

    public override void StandUpFromChair()
    {
    }

    /// <summary>
    /// Event seating uses the chair's event slot and does not set chairObject.
    /// </summary>
    private void SitEvent(ChairObject chair)
    {
        this.npcShadow.SetActive(false);
        chair.SetEvent(this, Vector3.zero);
        this.npcActivityState = NPCEnum.NpcActivityState.SIT;
        this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Sit, true);
    }

    /// <summary>
    /// Adds frame time to the seat wait. After 10 seconds it sets ignoringPlayer, which
    /// ActivityStateUpdate treats as the signal to take the seat by force. It does nothing while
    /// the NPC is already ignoring the player.
    /// </summary>
    public void WaitForSeat()
    {
        if (ignoringPlayer) return;

        waitForSeatDelay += Time.deltaTime;

        if (waitForSeatDelay >= 10)
        {
            ignoringPlayer = true;
        }
    }

    /// <summary>
    /// Naps on the bench when both seats are empty. Otherwise the NPC waits at the bench's waiting
    /// position facing up and sets waitForBench, so ActivityStateUpdate retries later with the same
    /// animation.
    /// </summary>
    public void Nap(BenchObject _bench, GlobalEnum.TypeAnimation napAnim)
    {
        benchObject = _bench;
        napAnimID = napAnim;

        if (benchObject.IsBothEmpty)
        {
            benchObject.Nap(this);
            transform.position = benchObject.GetNapPosition;
            SetDirection(GlobalEnum.Direction.Bottom);
            characterAnimation.PlayAnimation(napAnim, true);
        }
        else
        {
            waitForBench = true;
            transform.position = benchObject.GetWaitingPosition;
            characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, GlobalEnum.Direction.Top, true);
        }
    }

    /// <summary>
    /// Claims the bed, moves to its sleep position and enters SLEEP. In that state greeting and
    /// interaction are blocked, and CheckNextPlan does not switch to the sick plan.
    /// </summary>
    public override void Sleep(BedObject _bed)
    {
        bedObject = _bed;
        bedObject.Set(this);
        transform.position = _bed.GetSleepPosition;
        characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.SleepIdle, GlobalEnum.Direction.Bottom, true);
        npcActivityState = NPCEnum.NpcActivityState.SLEEP;
    }

    /// <summary>
    /// Plays the loop for ACTION1 to ACTION15. Any other plan type leaves the animation unchanged.
    /// </summary>
    protected virtual void RunAction(NPCEnum.NPCPlanType _planType)
    {
        switch (_planType)
        {
            case NPCEnum.NPCPlanType.ACTION1:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION1, true);
                break;
            case NPCEnum.NPCPlanType.ACTION2:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION2, true);
                break;
            case NPCEnum.NPCPlanType.ACTION3:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION3, true);
                break;
            case NPCEnum.NPCPlanType.ACTION4:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION4, true);
                break;
            case NPCEnum.NPCPlanType.ACTION5:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION5, true);
                break;
            case NPCEnum.NPCPlanType.ACTION6:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION6, true);
                break;
            case NPCEnum.NPCPlanType.ACTION7:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION7, true);
                break;
            case NPCEnum.NPCPlanType.ACTION8:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION8, true);
                break;
            case NPCEnum.NPCPlanType.ACTION9:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION9, true);
                break;
            case NPCEnum.NPCPlanType.ACTION10:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION10, true);
                break;
            case NPCEnum.NPCPlanType.ACTION11:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION11, true);
                break;
            case NPCEnum.NPCPlanType.ACTION12:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION12, true);
                break;
            case NPCEnum.NPCPlanType.ACTION13:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION13, true);
                break;
            case NPCEnum.NPCPlanType.ACTION14:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION14, true);
                break;
            case NPCEnum.NPCPlanType.ACTION15:
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.ACTION15, true);
                break;
        }
    }

    /// <summary>
    /// Runs once the last waypoint is passed and starts the plan's end state by plan type.
    /// waypointList[currentWaypointID - 1] is the final waypoint, and its direction, type and guid
    /// steer the pose. A dialog room is joined where the plan names one. Afterwards destPoint is
    /// cleared, which stops RunWaypoint until a new destination is set. OnActionChange then lets
    /// subclasses react.
    /// </summary>
    private void OnNPCArrive()
    {
        NPCEnum.NPCPlanType planType = this.currentPlan.GetPlanType;

        switch (planType)
        {
            case NPCEnum.NPCPlanType.IDLE:
                if (this.currentPlan.GetDialogRoomID != 0 && this.currentWaypointID >= this.waypointCnt)
                {
                    this.npcDialogRoom.NpcJoinDialogRoom(this, this.currentPlan.GetDialogRoomID);
                }

                this.SetDirection(this.waypointList[this.currentWaypointID - 1].WAYPOINT_DIRECTION);
                this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
                this.npcActivityState = NPCEnum.NpcActivityState.IDLE;
                break;
            case NPCEnum.NPCPlanType.SIT:
                if (this.currentPlan.GetDialogRoomID != 0 && this.currentWaypointID >= this.waypointCnt)
                {
                    this.npcDialogRoom.NpcJoinDialogRoom(this, this.currentPlan.GetDialogRoomID);
                }
                
                if (npcActivityState != NPCEnum.NpcActivityState.SIT && npcActivityState != NPCEnum.NpcActivityState.SIT_ACTION)
                {
                    NPCSit(this.waypointList[this.currentWaypointID - 1].guidReference);
                }
                break;
            case NPCEnum.NPCPlanType.NAP:
                if (this.npcShadow.activeSelf)
                {
                    this.npcShadow.SetActive(false);
                }
                
                this.npcActivityState = NPCEnum.NpcActivityState.NAP;
                break;
            case NPCEnum.NPCPlanType.ACTION1:
            case NPCEnum.NPCPlanType.ACTION2:
            case NPCEnum.NPCPlanType.ACTION3:
            case NPCEnum.NPCPlanType.ACTION4:
            case NPCEnum.NPCPlanType.ACTION5:
            case NPCEnum.NPCPlanType.ACTION6:
            case NPCEnum.NPCPlanType.ACTION7:
            case NPCEnum.NPCPlanType.ACTION8:
            case NPCEnum.NPCPlanType.ACTION9:
            case NPCEnum.NPCPlanType.ACTION10:
            case NPCEnum.NPCPlanType.ACTION11:
            case NPCEnum.NPCPlanType.ACTION12:
            case NPCEnum.NPCPlanType.ACTION13:
            case NPCEnum.NPCPlanType.ACTION14:
            case NPCEnum.NPCPlanType.ACTION15:
                // Action plans sit first when the final waypoint is a SIT waypoint and then report
                // SIT_ACTION. Otherwise they face the waypoint's direction unless it is None. The
                // schedule offset is applied last, after the state is set, because it skips seated
                // NPCs.
                bool isSitAction = false;
                if (this.currentPlan.GetDialogRoomID != 0)
                {
                    this.npcDialogRoom.NpcJoinDialogRoom(this, this.currentPlan.GetDialogRoomID);
                }

                if (waypointList[currentWaypointID - 1].WAYPOINT_TYPE != WaypointEnum.WaypointType.SIT)
                {
                    if (this.waypointList[this.currentWaypointID - 1].WAYPOINT_DIRECTION != GlobalEnum.Direction.None)
                    {
                        this.SetDirection(this.waypointList[this.currentWaypointID - 1].WAYPOINT_DIRECTION);
                    }
                }
                else
                {
                    NPCSit(this.waypointList[this.currentWaypointID - 1].guidReference);
                    isSitAction = true;
                }

                this.RunAction(this.currentPlan.GetPlanType);

                if (this.currentPlan.GetPlanType != NPCEnum.NPCPlanType.NAP)
                {
                    this.npcActivityState = isSitAction ? NPCEnum.NpcActivityState.SIT_ACTION : NPCEnum.NpcActivityState.ACTION;
                }

                this.ApplyScheduleOverrideOffset();
                
                break;
            case NPCEnum.NPCPlanType.BATH:
                if (this.npcShadow.activeSelf)
                {
                    this.npcShadow.SetActive(false);
                }

                this.npcActivityState = NPCEnum.NpcActivityState.BATH;

                if (this.currentPlan.GetDialogRoomID != 0 && this.currentWaypointID >= this.waypointCnt)
                {
                    this.npcDialogRoom.NpcJoinDialogRoom(this, this.currentPlan.GetDialogRoomID);
                }
                break;

        }

        this.SetDestWaypoint(null);
        OnActionChange();
    }

    protected virtual void OnActionChange()
    {
    }

    /// <summary>
    /// Shifts the NPC by the plan's npcActionOffset once it is on the final waypoint. This applies
    /// only to plans whose type string contains ACTION, and only when the NPC is not seated. WORK
    /// plans with a non-zero offset are logged.
    /// </summary>
    public void ApplyScheduleOverrideOffset()
    {
        if (this.currentWaypointID < this.waypointCnt - 1)
        {
            return;
        }
        if (this.currentPlan.GetPlanType == NPCEnum.NPCPlanType.WORK && (this.currentPlan.npcActionOffset.x != 0 || this.currentPlan.npcActionOffset.y != 0))
        {
            Debug.Log(this.GetNpcID + " - " + this.currentPlan.name);
        }

        if (this.currentPlan.npcPlanType.Contains("ACTION") && npcActivityState != NPCEnum.NpcActivityState.SIT && npcActivityState != NPCEnum.NpcActivityState.SIT_ACTION)
        {
            this.transform.position += new Vector3(currentPlan.npcActionOffset.x, currentPlan.npcActionOffset.y, 0);
        }
    }

    /// <summary>
    /// Adds an event offset and depth and remembers them for RemoveEventOverrideOffset. Only the
    /// latest values are kept, so each apply should be paired with one remove.
    /// </summary>
    public void ApplyEventOverrideOffset(float depth, Vector2 offset)
    {
        this.transform.position += new Vector3(offset.x, offset.y, depth);
        this.currentDepth = depth;
        this.currentOffset = offset;
    }

    /// <summary>
    /// Subtracts the remembered event offset and depth and zeroes them, so a second call moves
    /// nothing.
    /// </summary>
    public void RemoveEventOverrideOffset()
    {
        this.transform.position -= new Vector3(this.currentOffset.x, this.currentOffset.y, this.currentDepth);
        this.currentDepth = 0;
        this.currentOffset = Vector2.zero;
    }

    public void RemoveScheduleOverrideOffset()
    {

        if (this.currentWaypointID < this.waypointCnt - 1)
        {
            return;
        }

        if (this.currentPlan == null) return;
    }

    /// <summary>
    /// Shows dialog in the bubble, passing the x of this object's normalized position from World.
    /// </summary>
    public void Chat(DialogData _data)
    {
        Vector3 temp = World.GET_OBJ_NORMALIZE_POSITION(base.gameObject);
        this.npcBubbleText.Call(_data, true, temp.x);
    }

    public void TransitionBubbleText()
    {
        this.npcBubbleText.Transition();
    }

    /// <summary>
    /// Greets the player, at most once per day. It does nothing during events, before the NPC's
    /// intro state is set, unless the NPC is interruptible, when NPCManager disallows greetings,
    /// without player trust, or while the NPC sleeps or naps. A greeting shows the text, turns the
    /// NPC to the player and stops it for 2 seconds.
    /// </summary>
    public void GreetPlayer()
    {
        if (ChemistEventManager.ON_EVENT || todayGreet)
        {
            return;
        }
        if (!npcDatas.GetIntroState) return;

        if (!this.isInterruptable || !NPCManager.canGreet || !PlayerData.GetTrustLevel)
        {
            return;
        }

        if (npcActivityState == NPCEnum.NpcActivityState.SLEEP || npcActivityState == NPCEnum.NpcActivityState.NAP) return;

        this.npcBubbleText.Call(0, npcDatas.GetGreetingText, DialogEnum.DialogEmotion.NORMAL, false);
        todayGreet = true;
        this.LookAtPlayer();
        stopByPlayer = true;
    }

    /// <summary>
    /// Turns toward the player along whichever axis has the larger gap, aiming 15 units above the
    /// player. Ties use the vertical axis, and an exact match on the chosen axis leaves facing
    /// unchanged. For example, a gap of (30, 10) after the +15 faces Right. Walking or acting NPCs
    /// drop to idle. Sick NPCs only turn when idle or walking.
    /// </summary>
    public void LookAtPlayer()
    {
        if (!isInterruptable)
        {
            return;
        }

        if (npcDatas.GetHealthData.isSick)
        {
            if (npcActivityState != NPCEnum.NpcActivityState.IDLE && npcActivityState != NPCEnum.NpcActivityState.WALK)
            {
                return;
            }
        }

        Vector3 playerPos = World.GET_PLAYER.transform.localPosition;
        playerPos.y += 15f;

        float LTxDistance = Mathf.Abs(playerPos.x - base.transform.localPosition.x);
        float LTyDistance = Mathf.Abs(playerPos.y - base.transform.localPosition.y);

        if (LTxDistance > LTyDistance)
        {
            if (playerPos.x > base.transform.localPosition.x)
            {
                this.SetDirection(GlobalEnum.Direction.Right);
            }
            else if (playerPos.x < base.transform.localPosition.x)
            {
                this.SetDirection(GlobalEnum.Direction.Left);
            }
        }
        else
        {
            if (playerPos.y > base.transform.localPosition.y)
            {
                this.SetDirection(GlobalEnum.Direction.Top);
            }
            else if (playerPos.y < base.transform.localPosition.y)
            {
                this.SetDirection(GlobalEnum.Direction.Bottom);
            }
        }

        if (npcActivityState == NPCEnum.NpcActivityState.WALK || npcActivityState == NPCEnum.NpcActivityState.ACTION)
        {
            this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
            this.npcActivityState = NPCEnum.NpcActivityState.IDLE;
        }
    }

    /// <summary>
    /// Uses the same axis choice as LookAtPlayer but does not turn. Returns None when the positions
    /// match on the chosen axis.
    /// </summary>
    public GlobalEnum.Direction GetDirectionToPlayer()
    {
        Vector3 playerPos = World.GET_PLAYER.transform.localPosition;
        playerPos.y += 15f;

        float LTxDistance = Mathf.Abs(playerPos.x - base.transform.localPosition.x);
        float LTyDistance = Mathf.Abs(playerPos.y - base.transform.localPosition.y);

        if (LTxDistance > LTyDistance)
        {
            if (playerPos.x > base.transform.localPosition.x)
            {
                return GlobalEnum.Direction.Right;
            }
            else if (playerPos.x < base.transform.localPosition.x)
            {
                return GlobalEnum.Direction.Left;
            }
        }
        else
        {
            if (playerPos.y > base.transform.localPosition.y)
            {
                return GlobalEnum.Direction.Top;
            }
            else if (playerPos.y < base.transform.localPosition.y)
            {
                return GlobalEnum.Direction.Bottom;
            }
        }

        return GlobalEnum.Direction.None;
    }

    /// <summary>
    /// Plays a clip after turning left or right toward the player. The turn happens only when the
    /// horizontal gap is the larger one; otherwise facing is kept.
    /// </summary>
    public void PlayAnimation(GlobalEnum.TypeAnimation _animationID)
    {
        Vector3 playerPos = World.GET_PLAYER.transform.localPosition;
        playerPos.y += 15f;

        float LTxDistance = Mathf.Abs(playerPos.x - base.transform.localPosition.x);
        float LTyDistance = Mathf.Abs(playerPos.y - base.transform.localPosition.y);

        if (LTxDistance > LTyDistance)
        {
            if (playerPos.x > base.transform.localPosition.x)
            {
                this.SetDirection(GlobalEnum.Direction.Right);
            }
            else if (playerPos.x < base.transform.localPosition.x)
            {
                this.SetDirection(GlobalEnum.Direction.Left);
            }
        }

        this.characterAnimation.PlayAnimation(_animationID, true);
    }

    protected virtual void OnGetNewPlan()
    {

    }

    /// <summary>
    /// Spawns an emoticon from the battle controller's pool, passing this transform and
    /// headPosition plus _pos.
    /// </summary>
    public void PlayEmoticonClip(GlobalEnum.EmoticonIDEnum emoticonID, Vector3 _pos)
    {
        BattleController.Instance.emoticonPoolingController.Spawn(emoticonID, base.transform, headPosition + _pos, 1, false);
    }

    #region UPDATE

    /// <summary>
    /// Steps the schedule unless STOP_SCHEDULE, an interaction or a forced plan holds it.
    /// </summary>
    private void SchedulePlanUpdate()
    {
        if (true == this.STOP_SCHEDULE)
        {
            return;
        }
        if (!this._onInteract && !this.forcePlan)
        {
            this.RunWaypoint();
        }
    }

    /// <summary>
    /// Retries pending bench and chair waits. Once the 10-second wait sets ignoringPlayer, the
    /// bench is cleared of every character before the nap, or the player is made to stand before
    /// the NPC takes the chair. A bench or chair that has become null cancels its wait.
    /// </summary>
    private void ActivityStateUpdate()
    {
        if (this.waitForBench)
        {
            if (this.benchObject == null)
            {
                this.waitForBench = false;  
            }
            else
            {
                this.WaitForSeat();

                if (this.ignoringPlayer)
                {
                    benchObject.ClearAllCharacter();
                    Nap(this.benchObject, this.napAnimID);
                    this.waitForBench = false;
                }
                else if (this.benchObject.IsBothEmpty)
                {
                    Nap(this.benchObject, this.napAnimID);
                    this.waitForBench = false;
                }
            }
        }

        if (this.waitForSit)
        {
            if (this.chairObject == null)
            {
                this.waitForSit = false;
                return;
            }

            this.WaitForSeat();

            if (this.ignoringPlayer)
            {
                PlayerCharacter.Instance.StandUpFromChair();
                this.Sit(this.chairObject);
                this.waitForSit = false;
                return;
            }

            if (this.chairObject.Character == null)
            {
                this.Sit(this.chairObject);
                this.waitForSit = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Picks a work route by weighted chance. rng runs from 0 to 99, and each route covers values
    /// above the previous total up to the running sum of workWPChance. For example, with chances
    /// 30, 50 and 20, rng 1 to 30 picks 0, 31 to 80 picks 1, and 81 to 99 picks 2. An rng of 0, or
    /// any value above the sum, falls back to a uniform pick. Returns -1 unless the plan is a WORK
    /// plan with routes.
    /// </summary>
    private int RollWorkIndex()
    {
        if (this.currentPlan == null || this.currentPlan.GetPlanType != NPCEnum.NPCPlanType.WORK || this.currentPlan.npcWorkWaypoint.Count == 0)
        {
            return -1;
        }

        int rng = UnityEngine.Random.Range(0, 100);
        int rgnPointer = -1;
        int tempMin = 0;
        int tempMax = 0;

        for (int i = 0; i < this.currentPlan.npcWorkWaypoint.Count; i++)
        {
            tempMax += this.currentPlan.npcWorkWaypoint[i].workWPChance;

            if (rng > tempMin && rng <= tempMax)
            {
                rgnPointer = i;
                break;
            }
            else
            {
                tempMin = tempMax;
            }
        }

        if (rgnPointer == -1)
        {
            rgnPointer = UnityEngine.Random.Range(0, this.currentPlan.npcWorkWaypoint.Count);
        }

        return rgnPointer;
    }

    /// <summary>
    /// Builds workPointList for one route. Entry 0 wraps the plan's last waypoint, and then every
    /// point of npcWorkWaypoint[index] is appended. Each appended waypoint's type is set to WORK,
    /// and SIT work points get the SIT animation name. The entries are the plan's own objects, so
    /// these writes change the plan data. Nothing happens unless the plan is a WORK plan with
    /// routes.
    /// </summary>
    private void LoadWorkWaypoint(int index)
    {
        if (this.currentPlan == null || this.currentPlan.GetPlanType != NPCEnum.NPCPlanType.WORK || this.currentPlan.npcWorkWaypoint.Count == 0)
        {
            return;
        }

        this.workPointList.Clear();

        NPCWorkpoint defNPC = new NPCWorkpoint();
        defNPC.workWaypoint = this.currentPlan.npcWaypointList.Last();
        this.workPointList.Add(defNPC);

        for (int i = 0; i < this.currentPlan.npcWorkWaypoint[index].workWaypoint.Count; i++)
        {
            this.workPointList.Add(this.currentPlan.npcWorkWaypoint[index].workWaypoint[i]);
            this.workPointList.Last().workWaypoint.WAYPOINT_TYPE = WaypointEnum.WaypointType.WORK;

            if (this.workPointList.Last().GetWorkType == WaypointEnum.WorkType.SIT)
            {
                this.workPointList.Last().workAnim = "SIT";
            }
        }
    }

    /// <summary>
    /// Daily reset. It refreshes the NPC's data, clears the block, greeting, ignoring, forced-plan
    /// and firstPlan state, and releases any nap, seat and bed. It then reloads today's plans and
    /// forces the sleep plan, or the sick plan when the NPC is sick.
    /// </summary>
    public virtual void Refresh()
    {
        npcDatas.RefreshDailyNpcData();

        blockCnt = 0;
        blockDelay = 0;
        waitForSeatDelay = 0;
        stopByPlayer = false;
        todayGreet = false;
        ignoringPlayer = false;
        forcePlan = false;
        firstPlan = false;

        ResetNap();
        ResetSeat();
        ResetSleep();

        npcDialogRoom.Reset(this);
        npcEvent.Reset();

        todayPlanList = npcDatas.GetTodayPlan;

        if (npcDatas.GetHealthData.isSick == false)
        {
            SetPlan(npcDatas.GetSleepPlan, true);
        }
        else
        {
            SetPlan(npcDatas.GetSickPlan, true);
        }
    }

    /// <summary>
    /// Handles a character interacting with the NPC; away NPCs do nothing. A player interactor is
    /// turned to face the NPC and has onInteract set. A sick, uncured NPC starts a diagnosis and
    /// disables the player's interactible, then continues to the checks below; a cured sick NPC
    /// stops there. Ignoring or sleeping NPCs stop next. Otherwise related dialog rooms pause and
    /// the NPC faces the player and hides its bubble. The UI then shows angry talk without trust,
    /// or a pending trigger event when one exists and no plan is forced, or else the normal talk
    /// UI.
    /// </summary>
    public virtual void Interact(MainCharacter chara)
    {
        PlayerCharacter player = World.GET_PLAYER as PlayerCharacter;

        if (npcDatas.GetHealthData.isAway)
        {
            return;
        }

        if (chara is PlayerCharacter)
        {
            player = chara as PlayerCharacter;
            player.LookAtTarget(transform);
            player.onInteract = true;
        }

        if (this.npcDatas.GetHealthData.isSick)
        {
            if (npcDatas.GetHealthData.isCure)
            {
                return;
            }

            Diagnose();

            player.characterInteractible.SetActiveInteractible(false);
        }

        if (ignoringPlayer)
        {
            return;
        }

        if (npcActivityState == NPCEnum.NpcActivityState.SLEEP)
        {
            return;
        }

        this.onInteract = true;
        this.npcDialogRoom.PauseRelatedDialogRoom();

        this.LookAtPlayer();
        this.npcBubbleText.Hide(true);

        if (!PlayerData.GetTrustLevel)
        {
            UIManager.NPC_INTERACTION_UI.TalkAngry(this.npcDatas, this.GetNpcData.GetAngryDialogDataList);
        }
        else if (this.npcTriggerEvent.HasEvents)
        {
            if (forcePlan)
            {
                UIManager.NPC_INTERACTION_UI.Init(this.npcDatas, true);
            }
            else
            {
                this.npcTriggerEvent.TriggerEvent();
                player.onInteract = false;
            }
        }
        else
        {
            UIManager.NPC_INTERACTION_UI.Init(this.npcDatas, true);
        }
    }

    /// <summary>
    /// Shows extraInfo while the NPC is selected, when one is assigned.
    /// </summary>
    public virtual void SelectInteractible(bool selected)
    {
        if(extraInfo != null)
        extraInfo.SetActive(selected);
    }

    public virtual void OnTriggerEnter()
    {
        if (!this._onInteract && !ChemistEventManager.ON_EVENT)
        {
        }
    }

    public virtual void OnTriggerExit()
    {
    }

    /// <summary>
    /// Moves the camera to this NPC and disables control. StartDiagnose runs as the camera
    /// callback.
    /// </summary>
    protected virtual void Diagnose()
    {
        NPCDiseaseData npcDisease = DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(this.GetNpcID);

        World.GET_GAME_CAMERA.SetNpcCameraTarget(base.gameObject, StartDiagnose);
        ControllerManager.CONTROL_ACTIVE = false;
    }

    /// <summary>
    /// After a 0.2-second tween, opens the diagnose UI and gives control back.
    /// </summary>
    private void StartDiagnose()
    {   
        NPCDiseaseData npcDisease = DiseaseDataManager.GET_DISEASE_DATA_BY_NPC_ID(this.GetNpcID);

        LeanTween.value(0, 1, 0.2f).setOnComplete(
            delegate ()
            {
                UIManager.DIAGNOSE_UI.Call(this.npcDatas);
                ControllerManager.CONTROL_ACTIVE = true;
            }
        );
    }

    /// <summary>
    /// Prepares the NPC for an event. It cancels tweens on the NPC, clears blocking and ignoring,
    /// and marks the greeting as done so none fires afterwards. It also restores the normal speed
    /// and shows the shadow.
    /// </summary>
    private void OnEventStart(object s, EventArgs e)
    {
        LeanTween.cancel(gameObject);

        blockCnt = 0;
        blockDelay = 0;
        stopByPlayer = false;
        ignoringPlayer = false;
        todayGreet = true;

        moveSpeed = NPCManager.GET_MOVEMENT_SPEED(npcDatas.GetNpcMovementSpeedLevel);

        npcShadow.SetActive(true);
    }

    /// <summary>
    /// Marks the NPC as in an event, so RunWaypoint, OnWaypointReach and OnDestpointChange take the
    /// event path. For non-dynamic events the destination is cleared, so RunWaypoint does nothing
    /// until an event waypoint is given.
    /// </summary>
    public virtual void SetCharacterOnEvent(bool _isDynamic)
    {
        this.npcEvent.onEvent = true;
        this.npcBubbleText.SetForEvent();
        this.ForceSetSpriteAlpha(1f);
        if (!_isDynamic)
        {
            this.destPoint = null;
        }
    }

    public virtual void OnEventEnd()
    {
    }

    /// <summary>
    /// Places the NPC locally with z derived from y / 10.
    /// </summary>
    public override void SetPosition(Vector3 _position)
    {
        _position.z = _position.y / 10;
        this.transform.localPosition = _position;
    }

    /// <summary>
    /// Sets the sprite's alpha to val and always resets the shadow to its own fixed color.
    /// </summary>
    public void ForceSetSpriteAlpha(float val)
    {
        this.spriteRenderer.color = new Color(1f, 1f, 1f, val);
        this.GetShadow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3019608f);
    }

    /// <summary>
    /// True only while the Walk or Idle clip plays. Greeting and looking at the player both require
    /// it.
    /// </summary>
    public bool isInterruptable
    {
        get
        {
            var currentAnimation = this.characterAnimation.CurrentAnimation;
            if (currentAnimation == GlobalEnum.TypeAnimation.Walk || currentAnimation == GlobalEnum.TypeAnimation.Idle)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True when a MainCharacter-layer collider lies along the x part of rayDirection within
    /// rayDistance; hits closer than 1 unit are not counted. Never true during events or while
    /// ignoring the player.
    /// </summary>
    public override bool CheckRayX
    {
        get
        {
            if (ChemistEventManager.ON_EVENT || ignoringPlayer)
            {
                return false;
            }

            var temp = false;
            Vector2 direction = new Vector2(this.rayDirection.x, 0f);

            var hit = Physics2D.Raycast(transform.position, direction, this.rayDistance, this.rayLayerMask);

            if (hit.collider != null && hit.distance <= this.rayDistance && hit.distance >= 1f)
            {
                temp = true;
            }

            return temp;
        }
    }

    /// <summary>
    /// Same test as CheckRayX, along the y part of rayDirection.
    /// </summary>
    public override bool CheckRayY
    {
        get
        {
            if (ChemistEventManager.ON_EVENT || ignoringPlayer)
            {
                return false;
            }

            var temp = false;
            Vector2 direction = new Vector2(0f, this.rayDirection.y);

            var hit = Physics2D.Raycast(transform.position, direction, this.rayDistance, this.rayLayerMask);

            if (hit.collider != null && hit.distance <= this.rayDistance && hit.distance >= 1f)
            {
                temp = true;
            }

            return temp;
        }
    }

    public bool IsPause
    {
        get
        {
            return isPause;
        }
        set
        {
            this.isPause = value;
        }
    }

    /// <summary>
    /// Walks one frame toward destPoint with the given clips. A destination 8000 or more units away
    /// is reached by teleport, once per errorCheck cycle, and isInstant waypoints snap. A bed held
    /// while not sleeping is released through its Test call. If the path is blocked, the NPC idles
    /// and counts a block; otherwise it moves and plays footsteps while the direction is non-zero.
    /// </summary>
    public void WalkToWaypoint(GlobalEnum.TypeAnimation walk = GlobalEnum.TypeAnimation.Walk, GlobalEnum.TypeAnimation idle = GlobalEnum.TypeAnimation.Idle, bool withFootstep = true)
    {
        if (!errorCheck && Vector3.Distance(transform.position, (Vector3)destPoint.WAYPOINT_POSITION) >= 8000)
        {
            errorCheck = true;
            Vector3 pos = destPoint.WAYPOINT_POSITION;
            pos.z = pos.y / 10;
            transform.position = pos;
        }

        if (destPoint.isInstant)
        {
            SetPosition(destPoint.WAYPOINT_POSITION);
        }

        if(bedObject != null && npcActivityState != NPCEnum.NpcActivityState.SLEEP)
        {
            bedObject.Test();
            bedObject = null;
        }

        Vector2 direction = GetDestDirection;

        if (CheckIfStopByPlayer(direction))
        {
            this.BlockByPlayer();
            this.characterAnimation.PlayAnimation(idle, true);
            npcActivityState = NPCEnum.NpcActivityState.IDLE;
        }
        else
        {
            this.MoveToWaypoint();
            this.characterAnimation.PlayAnimation(walk, true);
            npcActivityState = NPCEnum.NpcActivityState.WALK;

            if (withFootstep)
            {
                if (direction == Vector2.zero)
                {
                    this.characterFootStep.RESET_FOOTSTEP();
                }
                else
                {
                    this.characterFootStep.PLAY_FOOTSTEP();
                }
            }
        }
    }

    /// <summary>
    /// Sets rayDirection to the travel direction before the ray checks, so they look along the
    /// path. Events never block. An active stop keeps blocking until its timer runs out. Otherwise
    /// a hit on either axis ray decides.
    /// </summary>
    private bool CheckIfStopByPlayer(Vector2 direction)
    {

        PlayerCharacter player = World.GET_PLAYER;

        this.rayDirection.Set(direction.x, direction.y);

        if (this.npcEvent.onEvent || ChemistEventManager.ON_EVENT)
        {
            return false;
        }

        if (stopByPlayer)
        {
            return true;
        }

        if (CheckRayX || CheckRayY)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts a new block only when the NPC is not already stopped, so one 2-second stop counts as
    /// one block. Blocks one and two stop the NPC, and the second shows a question mark. The third
    /// block sets ignoringPlayer.
    /// </summary>
    private void BlockByPlayer()
    {
        this.blockDelay += Time.deltaTime;

        if (stopByPlayer) return;

        this.blockCnt++;

        if (this.blockCnt < 3)
        {
            stopByPlayer = true;
            if (this.blockCnt == 2)
            {
                this.PlayEmoticonClip(GlobalEnum.EmoticonIDEnum.QUESTIONMARK, StaticParameter.VECTOR_ZERO);
            }
        }
        else
        {
            ignoringPlayer = true;
        }
    }

    /// <summary>
    /// Counts down the ignoring timer. When it expires, the flag clears, the normal speed returns
    /// and the upset effect hides.
    /// </summary>
    private void IgnoringPlayerUpdate()
    {
        if (!ignoringPlayer)
        {
            return;
        }

        ignoringDelay -= Time.deltaTime;

        if (ignoringDelay <= 0)
        {
            ignoringPlayer = false;
            moveSpeed = NPCManager.GET_MOVEMENT_SPEED(npcDatas.GetNpcMovementSpeedLevel);

            if (upsetFX != null)
            {
                upsetFX.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts down the stop timer. stopByPlayer becomes false once it reaches 0.
    /// </summary>
    private void StopByPlayerUpdate()
    {
        if (!stopByPlayer)
        {
            return;
        }

        stopByPlayerDelay -= Time.deltaTime;

        if (stopByPlayerDelay <= 0)
        {
            stopByPlayer = false;
        }
    }

    /// <summary>
    /// Builds the ActionStep for a new destination: an EVENT step during events, otherwise a
    /// SCHEDULE step. A running ActionStepWork is kept when the new destination is a WORK waypoint.
    /// A null destination keeps the current step.
    /// </summary>
    private void OnDestpointChange(object sender, EventArgs e)
    {
        if (destPoint == null)
        {
            return;
        }
        
        if (this.npcEvent.onEvent)
        {
            currentNPCAction = ActionStep.InitStep(this, ActionType.EVENT, OnWPReach);
        }
        else if (!(currentNPCAction is ActionStepWork && destPoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.WORK))
        {
            currentNPCAction = ActionStep.InitStep(this, ActionType.SCHEDULE, OnWPReach);
        }
    }

    /// <summary>
    /// Passes the ActionStep's reach event on to OnWaypointReach.
    /// </summary>
    private void OnWPReach(object sender, EventArgs e)
    {
        OnWaypointReach();
    }

    #region PLAYER CHECK

    /// <summary>
    /// True when a circle of radius 30, cast along rayDirection, hits a MainCharacter-layer
    /// collider between 1 unit and twice rayDistance away (60 with the default of 30). Always false
    /// once the NPC has greeted today.
    /// </summary>
    private bool CheckPlayerOnSight
    {
        get
        {
            if (todayGreet)
            {
                return false;
            }

            var temp = false;
            var hit = Physics2D.CircleCast(transform.position, 30f, rayDirection, rayDistance*2f, rayLayerMask);
            if (hit.collider != null && hit.distance <= rayDistance*2f && hit.distance >= 1f)
            {
                temp = true;
            }

            return temp;
        }
    }

    #endregion

    /// <summary>
    /// Suspends the schedule. It snapshots the waypoints as new Clone copies, plus the index,
    /// count, chair, work state and plan, into the temp fields. Non-seated NPCs are set to Idle,
    /// the bed reference is dropped, and the plan and destination are cleared so RunWaypoint does
    /// nothing. The shadow is matched to whether the NPC sits, opacity is reset and event callbacks
    /// are cleared.
    /// </summary>
    public void SaveCurrentPlan()
    {
        this.tempWaypointList = new List<NPCWaypoint>();
        this.tempCurrentWaypointID = this.currentWaypointID;
        this.tempWaypointCnt = this.waypointCnt;
        this.tempChairObject = this.chairObject;
        this.tempWorkState = this.workState;

        foreach (NPCWaypoint wp in this.waypointList)
        {
            NPCWaypoint tempWaypoint = new NPCWaypoint();
            tempWaypoint.Clone(wp);
            this.tempWaypointList.Add(tempWaypoint);
        }

        this.tempCurrentPlan = this.currentPlan;

        if (npcActivityState != NPCEnum.NpcActivityState.SIT && npcActivityState != NPCEnum.NpcActivityState.SIT_ACTION)
        {
            this.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle, true);
            this.npcActivityState = NPCEnum.NpcActivityState.IDLE;
        }

        bedObject = null;

        this.currentPlan = null;
        this.SetDestWaypoint(null);
        this.waypointCnt = 0;

        if (npcActivityState == NPCEnum.NpcActivityState.SIT)
        {
            if (npcShadow.activeSelf)
            {
                npcShadow.SetActive(false);
            }
        }
        else
        {
            if (!npcShadow.activeSelf)
            {
                npcShadow.SetActive(true);
            }
        }

        this.ForceSetSpriteAlpha(1f);
        this.npcEvent.Reset();
    }

    /// <summary>
    /// Delegates to ReturnLastActivity.
    /// </summary>
    public void ContinueCurrentPlan()
    {
        ReturnLastActivity();
    }

    /// <summary>
    /// Ends an interaction or event. It clears the event callbacks and the event and interaction
    /// flags, restores the normal speed and resumes the related dialog rooms. It does not reload a
    /// plan.
    /// </summary>
    public void ReturnLastActivity()
    {
        this.npcEvent.Reset();
        this.npcEvent.onEvent = false;
        this.onInteract = false;

        this.moveSpeed = NPCManager.GET_MOVEMENT_SPEED(this.npcDatas.GetNpcMovementSpeedLevel);
        this.SetNPCMoveSpeed();

        if (GetDialogRoom != null) GetDialogRoom.ResumeRelatedDialogRoom();
    }

    /// <summary>
    /// Releases the nap bench, but keeps it while the NPC is seated, because Sit also stores the
    /// chair's parent bench in benchObject.
    /// </summary>
    public void ResetNap()
    {
        if(benchObject != null && npcActivityState != NPCEnum.NpcActivityState.SIT && npcActivityState != NPCEnum.NpcActivityState.SIT_ACTION)
        {
            benchObject.ResetNap();
            benchObject = null;
        }
    }

    /// <summary>
    /// Releases the chair, forgets its bench and returns the state to IDLE. Does nothing when there
    /// is no chair.
    /// </summary>
    public void ResetSeat()
    {
        if (chairObject != null)
        {
            chairObject.Reset(this);
            chairObject = null;
            benchObject = null;
            npcActivityState = NPCEnum.NpcActivityState.IDLE;
        }
    }

    /// <summary>
    /// Nulls currentPlan so that ResumeSchedule sees a plan change and rebuilds the position from
    /// the clock.
    /// </summary>
    public void ResetCurrentPlan()
    {
        this.currentPlan = null;
        this.ResumeSchedule();
    }
    
    /// <summary>
    /// Lengthens stateLength by time. SetPlan and ResumeSchedule set it back to 0.5.
    /// </summary>
    public void ExtendPatrolWait(float time)
    {
        this.stateLength += time;
    }

    /// <summary>
    /// False when the NPC is sick and cured, away, asleep but not sick, napping, or ignoring the
    /// player.
    /// </summary>
    public virtual bool IsInteractable()
    {
        if (npcDatas.GetHealthData.isSick && npcDatas.GetHealthData.isCure)
        {
            return false;
        }

        if (npcDatas.GetHealthData.isAway)
        {
            return false;
        }

        if (npcActivityState == NPCEnum.NpcActivityState.SLEEP && !npcDatas.GetHealthData.isSick)
        {
            return false;
        }

        if (npcActivityState == NPCEnum.NpcActivityState.NAP) return false;

        if (this.ignoringPlayer)
        {
            return false;
        }

        return true;
    }

    public virtual string GetInteractionID()
    {
        return GetNpcID.ToString();
    }

    public virtual string GetName()
    {
        return name;
    }

    /// <summary>
    /// Public destination setter that also recomputes the per-axis speeds and facing, which
    /// SetDestWaypoint alone does not do.
    /// </summary>
    public void SetDestPoint(NPCWaypoint waypoint)
    {

        SetDestWaypoint(waypoint);
        this.SetNPCMoveSpeed();
        this.SetFacingDirection();
    }

    /// <summary>
    /// Returns the last plan in todayPlanList whose start is at or before the schedule time. The
    /// loop stops at the first later plan, so the list must be in start order. For example, starts
    /// of 6, 9 and 13 at time 10.5 give the 9 plan, and any time before 6 gives null.
    /// </summary>
    NPCPlan GetActivePlan
    {
        get
        {
            NPCPlan result = null;

            if (this.todayPlanList != null)
            {
                for (int i = 0; i < this.todayPlanList.Count; i++)
                {
                    float currentTime = TimeManager.GET_TIME_IN_HOUR_SCHEDULE;
                    if (this.todayPlanList[i].planStartTime <= currentTime)
                    {
                        result = this.todayPlanList[i];
                        continue;
                    }
                    break;
                }
            }

            return result;
        }
    }

    public GameObject GetShadow
    {
        get
        {
            return npcShadow;
        }
    }

    public SpriteRenderer GetSpriteRenderer
    {
        get
        {
            return spriteRenderer;
        }
    }

    public NPCEnum.NpcActivityState GetActivityState
    {
        get
        {
            return npcActivityState;
        }

        set
        {
            npcActivityState = value;
        }
    }

    public CharacterAnimationNPC GetCharacterAnimation
    {
        get
        {
            return characterAnimation;
        }
    }

    public NPCPlan GetCurrentPlan
    {
        get
        {
            return currentPlan;
        }
    }

    public BubbleText GetNpcBubbleText
    {
        get
        {
            return npcBubbleText;
        }
    }

    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            return npcDatas.GetNpcID;
        }
    }

    public NPCDatas GetNpcData
    {
        get
        {
            return npcDatas;
        }
    }

    public WorkState GetWorkState
    {
        get
        {
            return this.workState;
        }
    }

    public bool IsForcePlan
    {
        get
        {
            return forcePlan;
        }

        set
        {
            forcePlan = value;
        }
    }

    /// <summary>
    /// False while the NPC is sick or while a plan is forced.
    /// </summary>
    public bool canResumePlan
    {
        get
        {
            return !npcDatas.GetHealthData.isSick && this.forcePlan == false;
        }
    }

    public GlobalEnum.FieldID GetNPCFieldID
    {
        get
        {
            return currentFieldID;
        }

        set
        {
            currentFieldID = value;
        }
    }

    /// <summary>
    /// Timer-backed flag, true while ignoringDelay is positive. Setting it true starts NPCManager's
    /// upset delay, clears blocks and stops, and raises the speeds by half (for example, 4 becomes
    /// 6). Setting it false zeroes the timer and restores the speed. The upset effect's visibility
    /// follows the value.
    /// </summary>
    private bool ignoringPlayer
    {
        get
        {
            return ignoringDelay > 0;
        }

        set
        {
            if (value)
            {
                ignoringDelay = NPCManager.GET_NPC_UPSET_DELAY;
                blockCnt = 0;
                stopByPlayer = false;

                moveSpeed = NPCManager.GET_MOVEMENT_SPEED(npcDatas.GetNpcMovementSpeedLevel);
                moveSpeed *= 1.5f;
                speedX *= 1.5f;
                speedY *= 1.5f;

                waitForSeatDelay = 0;
            }
            else
            {
                ignoringDelay = 0;

                moveSpeed = NPCManager.GET_MOVEMENT_SPEED(npcDatas.GetNpcMovementSpeedLevel);
                SetNPCMoveSpeed();

                blockCnt = 0;
                waitForSeatDelay = 0;
            }

            
            if (upsetFX != null)
            {
                this.upsetFX.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Timer-backed flag. Setting it true stops the NPC for 2 seconds; setting it false ends the
    /// stop at once.
    /// </summary>
    private bool stopByPlayer
    {
        get
        {
            return stopByPlayerDelay > 0;
        }

        set
        {
            if (value)
            {
                stopByPlayerDelay = 2f;
            }
            else
            {
                stopByPlayerDelay = 0;
            }
        }
    }

    public bool onInteract { get { return _onInteract; } set { this._onInteract = value; } }

    public CharacterFootStep characterFootStep { get { return this._characterFootStep; } }

    public NPCDialogRoom GetDialogRoom { get { return npcDialogRoom; } }

    /// <summary>
    /// Shows the quest hint, but keeps it hidden while the NPC is sick or away.
    /// </summary>
    public bool gotQuest
    {
        set
        {
            var temp = value;
            if(npcDatas.GetHealthData.isSick || npcDatas.GetHealthData.isAway)
            {
                temp = false;
            }
            this.questHintAnim.SetActive(temp);
        }
    }

    #region SUB_CLASS
    /// <summary>
    /// Work routine states. Within this class only NONE and MOVING are assigned.
    /// </summary>
    public enum WorkState
    {
        NONE,
        WORK,
        MOVING,
        RETURN,
        BACKTRACK,
        BACKTRACK_WAIT
    }
    #endregion
}
