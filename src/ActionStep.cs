/*
 * Builds and runs one step of a character's route. InitStep picks a subclass from the destination
 * waypoint's type and calls Set, which binds the player or NPC, its shadow, the wait time and the
 * speed. Each frame the owner calls StepUpdate for schedule steps or StepUpdateEvent for event
 * steps. Both first walk the character through MoveToWaypoint, and only once the waypoint is
 * reached do they run the subclass's ScheduleStepAction or EventStepAction. A subclass stops its
 * action from repeating by clearing stepActive, and completion is reported through the
 * OnWaypointReach handler.
 */
using UnityEngine;

/// <summary>NPC 스케줄 중 특정 지점(WaypointType)에 있을 때 실행할 행동 단계입니다.</summary>
public class ActionStep
{
    //Elapsed wait time
    protected float elapsedTime;

    //Atribute
    protected ActionType actionType;
    protected bool stepActive = false;
    protected GameObject shadow;

    protected float actionDelay;

    protected float actionSpeed;

    protected ActionCharacter charaType;

    //chara ref
    protected NPC npc;
    protected PlayerCharacter player;

    protected NPCWaypoint waypoint;

    protected System.EventHandler OnWaypointReach;

    #region Action Step Factory

    /// <summary>
    /// IDLE, RUN and REVERSE share the idle step. Any unlisted waypoint type gets a plain
    /// ActionStep, which only walks to the point, and an error is logged.
    /// </summary>
    public static ActionStep InitStep(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        // chara.destPoint must already hold the next waypoint, since both the choice here and Set
        // read it.
        switch (chara.destPoint.WAYPOINT_TYPE)
        {
            case WaypointEnum.WaypointType.IDLE:
            case WaypointEnum.WaypointType.RUN:
            case WaypointEnum.WaypointType.REVERSE:
                ActionStepIdle idle = new ActionStepIdle();
                idle.Set(chara, type, onWPReach);
                return idle;
            case WaypointEnum.WaypointType.MOVE:
                ActionStepMove move = new ActionStepMove();
                move.Set(chara, type, onWPReach);
                return move;
            case WaypointEnum.WaypointType.SIT:
                ActionStepSit sit = new ActionStepSit();
                sit.Set(chara, type, onWPReach);
                return sit;
            case WaypointEnum.WaypointType.FADE_IN:
                ActionStepFadeIn fadeIn = new ActionStepFadeIn();
                fadeIn.Set(chara, type, onWPReach);
                return fadeIn;
            case WaypointEnum.WaypointType.FADE_OUT:
                ActionStepFadeOut fadeOut = new ActionStepFadeOut();
                fadeOut.Set(chara, type, onWPReach);
                return fadeOut;
            case WaypointEnum.WaypointType.SLEEP:
                ActionStepSleep sleep = new ActionStepSleep();
                sleep.Set(chara, type, onWPReach);
                return sleep;
            case WaypointEnum.WaypointType.NAP:
                ActionStepNap nap = new ActionStepNap();
                nap.Set(chara, type, onWPReach);
                return nap;
            case WaypointEnum.WaypointType.INTERACT_WITH_OBJECT:
                ActionStepInteract interact = new ActionStepInteract();
                interact.Set(chara, type, onWPReach);
                return interact;
            case WaypointEnum.WaypointType.WORK:
                ActionStepWork work = new ActionStepWork();
                work.Set(chara, type, onWPReach);
                return work;
            case WaypointEnum.WaypointType.OPEN_THE_DOOR:
                ActionStepOpenDoor openDoor = new ActionStepOpenDoor();
                openDoor.Set(chara, type, onWPReach);
                return openDoor;
            case WaypointEnum.WaypointType.CLOSE_THE_DOOR:
                ActionStepCloseDoor closeDoor = new ActionStepCloseDoor();
                closeDoor.Set(chara, type, onWPReach);
                return closeDoor;
            default:
                ActionStep step = new ActionStep();
                step.Set(chara, type, onWPReach);
                Debug.LogError("EVENT : ERROR WAYPOINT TYPE" + chara.destPoint.WAYPOINT_TYPE + "NOT IMPLEMENTED");
                return step;
        }
    }

    #endregion

    /// <summary>
    /// Only PlayerCharacter and NPC are handled. For any other MainCharacter the method returns
    /// early and stepActive stays false, so StepUpdate never runs an action for that step.
    /// </summary>
    protected virtual void Set(MainCharacter chara, ActionType type, System.EventHandler onWPReach)
    {
        if (chara is PlayerCharacter)
        {
            player = chara as PlayerCharacter;
            charaType = ActionCharacter.PLAYER;
            shadow = player.GetShadow;
        }
        else if (chara is NPC)
        {
            npc = chara as NPC;
            charaType = ActionCharacter.NPC;
            shadow = npc.GetShadow;
            npc.GetCharacterAnimation.waypointType = npc.destPoint.WAYPOINT_TYPE;
        }
        else
        {
            Debug.LogError("ACTION STEP : MainCharacter type not handled");
            return;
        }
        
        stepActive = true;
        actionType = type;
        waypoint = chara.destPoint;
        actionDelay = waypoint.WAYPOINT_WAIT_TIME;
        // A waypoint speed of 0 is replaced by 75, so a speed of 40 stays 40 while 0 becomes 75.
        actionSpeed = waypoint.WAYPOINT_SPEED == 0 ? 75 : waypoint.WAYPOINT_SPEED;

        // Only NPCs refresh their move speed here, because npc stays null for a player step.
        if (npc != null)
            npc.SetNPCMoveSpeed();
        
        shadow.SetActive(true);
        OnWaypointReach = onWPReach;
    }

    /// <summary>
    /// While stepActive is set, walking returns early each frame until the waypoint is reached.
    /// After that the action runs on every call until the subclass clears stepActive.
    /// </summary>
    public virtual void StepUpdate()
    {
        if (stepActive)
        {
            if (MoveToWaypoint())
                return;

            if (actionType == ActionType.SCHEDULE)
                ScheduleStepAction();
            else if (actionType == ActionType.EVENT)
                EventStepAction();
        }

        // Frames that returned early while walking skip the timer, so the wait counts from
        // arrival. Once elapsedTime reaches actionDelay, the handler is invoked on this and every
        // later call, because elapsedTime is never reset.
        if (actionType == ActionType.SCHEDULE)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= actionDelay)
            {
                if (OnWaypointReach != null)
                    OnWaypointReach(this, System.EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// This has no wait timer, so completion comes only from an EventStepAction invoking
    /// OnWaypointReach.
    /// </summary>
    public virtual void StepUpdateEvent()
    {
        if (stepActive)
        {
            if (MoveToWaypoint())
                return;

            if (actionType == ActionType.EVENT)
                EventStepAction();
        }
    }

    /// <summary>
    /// Returns true while the character is still travelling, after moving it one frame toward
    /// destPoint. Once the point is reached it returns false, so the caller proceeds to the action.
    /// </summary>
    protected virtual bool MoveToWaypoint()
    {
        if (!isWaypointReach)
        {
            if (charaType == ActionCharacter.NPC)
            {
                npc.WalkToWaypoint(GlobalEnum.TypeAnimation.Walk, GlobalEnum.TypeAnimation.Idle, true);
            }
            else if (charaType == ActionCharacter.PLAYER)
            {
                player.MoveToWaypoint();
            }
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Reuses the schedule action, idles a player and reports completion. stepActive stays set, so
    /// this repeats and re-invokes the handler on every call.
    /// </summary>
    protected virtual void EventStepAction()
    {
        ScheduleStepAction();

        if (charaType == ActionCharacter.PLAYER)
        {
            player.characterAnimation.PlayAnimation(GlobalEnum.TypeAnimation.Idle);
        }

        if (OnWaypointReach != null)
            OnWaypointReach(this, System.EventArgs.Empty);
    }

    protected virtual void ScheduleStepAction()
    {

    }
       
    /// <summary>
    /// Reads the reached flag from whichever character Set bound. The last branch falls back to
    /// npc.
    /// </summary>
    protected bool isWaypointReach
    {
        get {
            if (charaType == ActionCharacter.NPC)
                return npc.waypointReach;
            else if (charaType == ActionCharacter.PLAYER)
                return player.waypointReach;
            else
                return npc.waypointReach;
        }
    }


}
