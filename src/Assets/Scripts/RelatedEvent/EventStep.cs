/*
 * Base class and factory for runtime event steps. InitStep reads a ChemistEventStep, builds the
 * matching subclass and configures it through Set, whose base version caches the step type, actor
 * and wait time. The base DoAction only asks ChemistEventPlayer to wait for that delay, so
 * overrides call it after doing their own work.
 */
using UnityEngine;

public class EventStep
{
	protected ChemistEventEnum.ChemistEventActionType stepType;

	protected float delay;

	protected ActorEvent actorEvent;

	public ChemistEventEnum.ChemistEventActionType GetStepType => stepType;

	public virtual void InputHandle(ControllerActions controller)
	{
	}

	public virtual void SkipStepHandle()
	{
	}

	public virtual void DoAction()
	{
		ChemistEventPlayer.Instance.DelayActionTime(delay);
	}

	public virtual void DoSimultantAction(EventStepSimultant eventSimultant)
	{
	}

	public virtual void Set(ChemistEventStep step)
	{
		stepType = step.GetEventType;
		// Resolves the actor from the parsed NpcID, which is NONE when the actor string is empty
		// or unknown.
		actorEvent = ActorEvent.GetActorEvent(step.GetEventActor);
		delay = step.eventWaitTime;
	}

	public static EventStep InitStep(ChemistEventStep step)
	{
		switch (step.GetEventType)
		{
		// START builds a bare step without calling Set, so its delay stays 0.
		case ChemistEventEnum.ChemistEventActionType.START:
			return new EventStep();
		case ChemistEventEnum.ChemistEventActionType.MOVE:
		{
			EventStepMove eventStepMove = new EventStepMove();
			eventStepMove.Set(step);
			return eventStepMove;
		}
		case ChemistEventEnum.ChemistEventActionType.DIALOG:
		{
			EventStepDialog eventStepDialog = new EventStepDialog();
			eventStepDialog.Set(step);
			return eventStepDialog;
		}
		case ChemistEventEnum.ChemistEventActionType.EMOTICON:
		{
			EventStepEmoticon eventStepEmoticon = new EventStepEmoticon();
			eventStepEmoticon.Set(step);
			return eventStepEmoticon;
		}
		case ChemistEventEnum.ChemistEventActionType.FORCED_ANIM:
		{
			EventStepForcedAnim eventStepForcedAnim = new EventStepForcedAnim();
			eventStepForcedAnim.Set(step);
			return eventStepForcedAnim;
		}
		case ChemistEventEnum.ChemistEventActionType.STOP_FORCED_ANIM:
		{
			EventStepStopForcedAnim eventStepStopForcedAnim = new EventStepStopForcedAnim();
			eventStepStopForcedAnim.Set(step);
			return eventStepStopForcedAnim;
		}
		case ChemistEventEnum.ChemistEventActionType.SCRIPT:
		{
			EventStepScript eventStepScript = new EventStepScript();
			eventStepScript.Set(step);
			return eventStepScript;
		}
		case ChemistEventEnum.ChemistEventActionType.SIMULTANT:
		{
			EventStepSimultant eventStepSimultant = new EventStepSimultant();
			eventStepSimultant.Set(step);
			return eventStepSimultant;
		}
		// Camera steps are dispatched a second time, on their camera type.
		case ChemistEventEnum.ChemistEventActionType.CAMERA:
			return EventStepCamera.InitStepCamera(step);
		// Any other type is logged and replaced by a bare, unset step, so the sequence still
		// receives an object.
		default:
		{
			EventStep eventStep = new EventStep();
			Debug.LogError("EVENT : ERROR STEP TYPE" + step.GetEventType + "NOT IMPLEMENTED");
			return eventStep;
		}
		}
	}
}
