/*
 * Forces an actor into a given animation, direction, depth and offset. Alone, the step finishes
 * immediately. In a group, it registers the actor and reports completion one frame later.
 */
using System.Collections;
using UnityEngine;

public class EventStepForcedAnim : EventStep {
	private GlobalEnum.TypeAnimation anim;
	private GlobalEnum.Direction dir;
	private float depth;
	private Vector2 offset;
	private EventStepSimultant simultant;

	public override void DoAction() {
		actorEvent.SetForcedAnimation(anim, dir, depth, offset);
		base.DoAction();
	}

	public override void DoSimultantAction(EventStepSimultant eventSimultant) {
		simultant = eventSimultant;
		simultant.AddActorSimultant(actorEvent.GetNPCID);
		actorEvent.SetForcedAnimation(anim, dir, depth, offset);
		ChemistEventPlayer.Instance.StartCoroutine(ReachOnNextFrame());
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		anim = step.GetEventForcedAnim;
		dir = step.eventDirection;
		depth = step.eventWaypointDepth;
		offset = step.eventWaypointOffset;
	}

	public override void SkipStepHandle() {
		actorEvent.SkipHandle();
	}

	private IEnumerator ReachOnNextFrame() {
		// Waiting a frame matters because the group calls DoSimultantAction on its steps in a
		// loop. Reporting inside that loop could find every entry registered so far set to true,
		// and the group would finish before later steps register.
		yield return null;
		simultant.StepSimultantReach(actorEvent.GetNPCID);
	}
}
