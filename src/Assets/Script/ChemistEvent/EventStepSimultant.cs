/*
 * Runs a group of steps at the same time and finishes once every registered actor has reported.
 * Set builds one sub-step for each entry of the indexed simultaneous list. DoAction calls
 * DoSimultantAction on each of them. Each sub-step registers its actor through AddActorSimultant
 * and later reports through StepSimultantReach.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventStepSimultant : EventStep {
	private List<ChemistEventStep> simultantStep;
	private Dictionary<NPCEnum.NpcID, bool> simultantReachWP;
	private List<EventStep> eventStepList;
	private int simultantIndex;
	
	public override void InputHandle(ControllerActions controller) {
		if (controller.SILANG.WasPressed) {
			// Controller input is forwarded to every sub-step only in frames where SILANG was
			// pressed.
			foreach (var eventStep in eventStepList) {
				eventStep.InputHandle(controller);
			}
		}
	}

	public override void DoAction() {
		foreach (var eventStep in eventStepList) {
			eventStep.DoSimultantAction(this);
		}
	}

	public override void Set(ChemistEventStep step) {
		// The reach table and step list are rebuilt on every Set, so a previous run's entries do
		// not carry over.
		simultantReachWP = new Dictionary<NPCEnum.NpcID, bool>();
		eventStepList = new List<EventStep>();

		simultantIndex = step.eventSimultantIndex;
		simultantStep = ChemistEventPlayer.Instance.GetSimultantStepList(simultantIndex);
		foreach (var stepSimul in simultantStep) {
			var step1 = InitStep(stepSimul);
			eventStepList.Add(step1);
		}
	}

	public void AddActorSimultant(NPCEnum.NpcID npc) {
		// Dictionary.Add throws on a duplicate key, so each actor can register at most once per
		// group.
		simultantReachWP.Add(npc, false);
	}

	public void StepSimultantReach(NPCEnum.NpcID npc) {
		// The indexer adds the key if it is absent. A report under an ID that never registered
		// becomes a new entry marked done.
		simultantReachWP[npc] = true;
		// The group completes only when no entry is false. With A and B registered, A's report
		// leaves B false, and B's report completes the group. Empty groups register nothing and
		// never reach this point.
		if (!simultantReachWP.ContainsValue(false)) {
			foreach (var stepSimul in simultantStep) {
				if (stepSimul.GetEventType == ChemistEventEnum.ChemistEventActionType.DIALOG) {
					var npcDisplay = NPCManager.GET_NPC(stepSimul.GetEventActor);
					if (npcDisplay.GetNpcBubbleText != null) {
						// Bubbles left open by the group's dialog sub-steps are closed before
						// input is disabled and the step finishes.
						npcDisplay.GetNpcBubbleText.Hide(true);
					}
				}
			}
			ChemistEventPlayer.Instance.canInput = false;
			base.DoAction();
		}
	}
}
