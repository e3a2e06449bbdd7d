/*
 * Stops the indoor and pause snapshots, then finishes the step.
 */
using UnityEngine;

public class EventStepCameraSnapshotStop : EventStepCamera {

	public override void DoAction() {
		Chemist_Snapshot.StopIndoor();
		Chemist_Snapshot.StopPause();
		base.DoAction();
	}
}
