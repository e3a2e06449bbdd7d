/*
 * Switches audio snapshots by type: INDOOR and PAUSE each play their snapshot, and any other type
 * stops both. The step then finishes immediately.
 */
using UnityEngine;

public class EventStepCameraSnapshot : EventStepCamera {
	private AudioEnum.SnapshotType snapshotType;

	public override void DoAction() {
		if (snapshotType == AudioEnum.SnapshotType.INDOOR) {
			Chemist_Snapshot.PlayIndoor();
		}
		else if (snapshotType == AudioEnum.SnapshotType.PAUSE) {
			Chemist_Snapshot.PlayPause();
		}
		else {
			Chemist_Snapshot.StopIndoor();
			Chemist_Snapshot.StopPause();
		}
		
		base.DoAction();
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		snapshotType = step.GetEventCameraSnapshotType;
	}
}
