/*
 * Ends an actor's forced animation and sets its facing direction. Alone, the step finishes at
 * once. In a group, it registers the actor and reports completion one frame later, so sibling
 * steps can register first.
 */
using System.Collections;
using UnityEngine;

public class EventStepStopForcedAnim : EventStep {
	private GlobalEnum.Direction direction;
	private EventStepSimultant simultant;

	public override void DoAction() {
		actorEvent.SetActorDirection(direction);
		actorEvent.StopForcedAnimation();
		base.DoAction();
	}

	public override void DoSimultantAction(EventStepSimultant eventSimultant) {
		simultant = eventSimultant;
		simultant.AddActorSimultant(actorEvent.GetNPCID);
		actorEvent.SetActorDirection(direction);
		actorEvent.StopForcedAnimation();
		ChemistEventPlayer.Instance.StartCoroutine(ReachOnNextFrame());
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		direction = step.eventDirection;
	}

	private IEnumerator ReachOnNextFrame() {
		yield return null;
		simultant.StepSimultantReach(actorEvent.GetNPCID);
	}
}
