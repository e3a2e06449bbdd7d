/*
 * Sends an actor or the player along an event waypoint and finishes when the waypoint reports
 * arrival, after turning the mover to the waypoint's direction. DoAction and DoSimultantAction
 * pick the same waypoint call and differ only in the arrival handler. REVERSE waypoints pass true
 * as the final argument, and all others pass false.
 */
using System;
using UnityEngine;

public class EventStepMove : EventStep {
	private NPCWaypoint waypoint;
	private bool isNextMove;
	private GlobalEnum.Direction direction;
	private EventStepSimultant simultant;

	public override void DoAction() {
		// The four-way branch only chooses the final flag and the handler: player or other actor,
		// reverse or not.
		if (waypoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.REVERSE) {
			if (actorEvent is PlayerEvent) {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, PlayerOnReachWP, true);
			}
			else {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, ActorOnReachWP, true);
			}
		}
		else {
			if (actorEvent is PlayerEvent) {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, PlayerOnReachWP, false);
			}
			else {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, ActorOnReachWP, false);
			}
		}
	}

	public override void DoSimultantAction(EventStepSimultant eventSimultant) {
		simultant = eventSimultant;
		simultant.AddActorSimultant(actorEvent.GetNPCID);
		
		if (waypoint.WAYPOINT_TYPE == WaypointEnum.WaypointType.REVERSE) {
			if (actorEvent is PlayerEvent) {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, PlayerOnReachSimultantWP, true);
			}
			else {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, ActorOnReachSimultantWP, true);
			}
		}
		else {
			if (actorEvent is PlayerEvent) {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, PlayerOnReachSimultantWP, false);
			}
			else {
				actorEvent.SetActorEventWaypoint(waypoint, isNextMove, ActorOnReachSimultantWP, false);
			}
		}
	}

	public override void Set(ChemistEventStep step) {
		base.Set(step);
		waypoint = step.eventWaypoint;
		direction = waypoint.WAYPOINT_DIRECTION;
		// Whether the same actor's next step is also a move is read at Set time, before the step
		// runs.
		isNextMove = ChemistEventPlayer.Instance.IsNextStepMove(actorEvent.GetNPCID);
	}


	/// <summary>
	/// Both single-step handlers currently do the same thing, turning to the waypoint direction and
	/// then finishing the step.
	/// </summary>
	private void PlayerOnReachWP(object sender, EventArgs e) {
		actorEvent.SetActorDirection(direction);
		base.DoAction();
	}


	private void ActorOnReachWP(object sender, EventArgs e) {
		actorEvent.SetActorDirection(direction);
		base.DoAction();
	}
	
	private void PlayerOnReachSimultantWP(object sender, EventArgs e) {
		actorEvent.SetActorDirection(direction);
		// The player reports under NpcID.NONE rather than actorEvent.GetNPCID. That clears the
		// player's entry only if it was registered under NONE.
		simultant.StepSimultantReach(NPCEnum.NpcID.NONE);
	}
	
	private void ActorOnReachSimultantWP(object sender, EventArgs e) {
		actorEvent.SetActorDirection(direction);
		simultant.StepSimultantReach(actorEvent.GetNPCID);
	}
}
