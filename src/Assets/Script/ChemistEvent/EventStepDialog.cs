/*
 * Runs one speech bubble for an actor, either as a step on its own or as a member of a
 * simultaneous group. DoAction and DoSimultantAction both turn the actor, then start the same
 * coroutine, differing only in the finish handler they pass. InputHandle and SkipStepHandle act on
 * whichever bubble that coroutine created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventStepDialog : EventStep {
	private NPCEnum.NpcID npcID;
	private DialogData dialogData;
	private GlobalEnum.Direction direction;
	private BubbleText currentActiveBubbleText;
	private EventStepSimultant simultant;
	private Coroutine dialogCoroutine;

	/// <summary>
	/// Static, so it applies to every dialog step. While it is true, the coroutine creates no
	/// bubble, and the finish handler is never wired by this step.
	/// </summary>
	public static bool skipEvent;

	public override void InputHandle(ControllerActions controller) {
		if (controller.CONFIRM_BUTTON.WasPressed) {
			if (currentActiveBubbleText != null) {
				// A confirm press goes to the bubble's Skip, and skipping the whole step goes to
				// its SkipEvent.
				currentActiveBubbleText.Skip();
			}
		}
	}

	public override void SkipStepHandle() {
		if (currentActiveBubbleText != null) {
			currentActiveBubbleText.SkipEvent();
		}
	}

	public override void DoAction() {
		actorEvent.SetActorDirection(direction);
		dialogCoroutine = ChemistEventPlayer.Instance.StartCoroutine(RunStepDialog(actorEvent, dialogData, DialogOnFinish));
	}

	public override void DoSimultantAction(EventStepSimultant eventSimultant) {
		simultant = eventSimultant;
		// The actor is registered with the group before the bubble exists, so the group cannot
		// finish until this dialog reports back.
		eventSimultant.AddActorSimultant(actorEvent.GetNPCID);
		
		actorEvent.SetActorDirection(direction);
		dialogCoroutine = ChemistEventPlayer.Instance.StartCoroutine(RunStepDialog(actorEvent, dialogData, DialogOnFinishSimultant));
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		npcID = step.GetEventActor;
		direction = step.eventDirection;
		dialogData = step.eventDialog;
	}

	private void DialogOnFinish(object sender, EventArgs e) {
		// Input is disabled and the bubble hidden before base.DoAction, so no press can reach a
		// bubble that is being closed.
		ChemistEventPlayer.Instance.canInput = false;
		if (currentActiveBubbleText != null) {
			currentActiveBubbleText.Hide(true);
		}
		base.DoAction();
	}

	private void DialogOnFinishSimultant(object sender, EventArgs e) {
		var bubbleText = sender as BubbleText;
		// The reporting NPC is taken from the bubble that finished. An ID of NONE only logs an
		// error and never reports, which leaves the group waiting.
		if (bubbleText.GetNpcID != NPCEnum.NpcID.NONE) {
			simultant.StepSimultantReach(bubbleText.GetNpcID);	
		}
		else {
			Debug.LogError("Error when playing DIALOG : NPC not recognized");
		}
	}

	private IEnumerator RunStepDialog(ActorEvent actorEvent, DialogData dialog, EventHandler onDialogFinish) {
		// This wait uses scaled time. canInput is switched on after the wait even when skipEvent
		// suppressed the bubble.
		yield return new WaitForSeconds(0.5f);
		if (!skipEvent) {
			currentActiveBubbleText = actorEvent.SetActorDialog(dialog, onDialogFinish);
		}
		
		ChemistEventPlayer.Instance.canInput = true;
	}
}
