/*
 * Fades the shared event transition out and finishes the step from the transition's callback, so
 * the next step waits for the fade. Set must run before DoAction.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class EventStepCameraFadeOut : EventStepCamera {
	private EventTransition eventTransition;
	private float fadeOutDuration;

	public override void DoAction() {
		eventTransition.FadeOutTransition(fadeOutDuration, TransitionOutFunction);
	}

	public override void SkipStepHandle() {
		eventTransition.Remove(true);
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		eventTransition = ChemistEventPlayer.Instance.eventTransition;
		fadeOutDuration = step.eventCameraTransitionDuration;
		// As with the fade-in, a configured duration of exactly 0 becomes 0.15 seconds, and any
		// other value is kept.
		fadeOutDuration = fadeOutDuration == 0 ? 0.15f : fadeOutDuration; 
	}

	private void TransitionOutFunction() {
		base.DoAction();
	}
}
