/*
 * Starts a fade-in on the shared event transition. When the transition calls back, it shows a
 * black screen for the step's wait time and finishes the step. Set must run first, because it
 * fetches the transition and both durations that DoAction relies on.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class EventStepCameraFadeIn : EventStepCamera {
	private EventTransition eventTransition;
	private float blackScreenDuration;
	private float fadeInDuration;

	public override void DoAction() {
		eventTransition.FadeInTransition(fadeInDuration, TransitionInFunction);
	}

	public override void SkipStepHandle() {
		eventTransition.Remove(true);
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		fadeInDuration = step.eventCameraTransitionDuration;
		// Only a duration of exactly zero is replaced: 0 becomes 0.15 seconds, while 0.4 stays
		// 0.4.
		fadeInDuration = fadeInDuration == 0 ? 0.15f : fadeInDuration;
		blackScreenDuration = step.eventWaitTime;
		eventTransition = ChemistEventPlayer.Instance.eventTransition;
	}

	private void TransitionInFunction() {
		eventTransition.BlackScreenTransition(blackScreenDuration, null);
		base.DoAction();
	}
}
