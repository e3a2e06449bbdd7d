/*
 * Points the event camera at the tracker object and tweens the tracker to the step's position over
 * cameraDuration. On arrival it refreshes region data around the tracker and schedules the step's
 * delay.
 */
using UnityEngine;

public class EventStepCameraMove : EventStepCamera {
	private Vector3 cameraMovePos;
	private bool withTransition;

	public override void DoAction() {
		gameCamera.SetEventCameraTarget(cameraTrackerObject);
		cameraTrackerObjectUpdate.isTrackerActive = true;
		ChemistEventPlayer.Instance.isCameraDialog = false;
		// z is derived from y as y / 10, so (4, 30) tweens to (4, 30, 3). The same depth rule is
		// used by the other camera steps that place objects.
		LeanTween.move(cameraTrackerObject, new Vector3(cameraMovePos.x, cameraMovePos.y, cameraMovePos.y / 10), cameraDuration)
			.setOnComplete(() => {
				RegionDataManager.REFRESH_FIELD_ID(cameraTrackerObject.transform.position);
				RegionDataManager.CHUNK_TEST(cameraTrackerObject.transform.position, true);
				ChemistEventPlayer.Instance.DelayActionTime(delay);
			});
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		cameraMovePos = step.eventCameraPos;
		withTransition = step.withTransition;
	}
}
