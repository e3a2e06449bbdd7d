/*
 * Shows an emoticon over an actor facing a given direction. Alone, the step finishes at once
 * without waiting for the emoticon. Inside a simultaneous group, it registers the actor and
 * reports it done one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventStepEmoticon : EventStep {
	private GlobalEnum.EmoticonIDEnum emoticonID;
	private GlobalEnum.Direction direction;
	private Vector3 offset;
	private EventStepSimultant simultant;

	public override void DoAction() {
		actorEvent.SetActorDirection(direction);
		actorEvent.SetActorEmoticon(emoticonID, offset);
		// Finishing right away lets the next step start while the emoticon is still showing.
		base.DoAction();
	}

	public override void DoSimultantAction(EventStepSimultant eventSimultant) {
		simultant = eventSimultant;
		simultant.AddActorSimultant(actorEvent.GetNPCID);
		actorEvent.SetActorDirection(direction);
		actorEvent.SetActorEmoticon(emoticonID, offset);
		ChemistEventPlayer.Instance.StartCoroutine(EmoticonOnFinishSimultant());
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		direction = step.eventDirection;
		emoticonID = step.GetEmoticon;
		offset = step.eventEmoticonOffset;
	}

	private IEnumerator EmoticonOnFinishSimultant() {
		// Scaled time. The actor counts as done in the group only after this second has passed.
		yield return new WaitForSeconds(1);
		simultant.StepSimultantReach(actorEvent.GetNPCID);
	}
}
