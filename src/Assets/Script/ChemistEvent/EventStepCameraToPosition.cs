/*
 * Cuts the camera straight to a position without a tween. The tracker is first placed at the
 * camera's current position and made the event target. CameraAction then moves both the tracker
 * and the camera, refreshes region data and schedules the step's delay.
 */
using UnityEngine;

public class EventStepCameraToPosition : EventStepCamera {
	private Vector3 cameraMovePos;

	public override void DoAction() {
		// Placing the tracker where the camera already is makes the target switch on the next line
		// happen without a visible jump.
		cameraTrackerObject.transform.position = gameCamera.transform.position;
		gameCamera.SetEventCameraTarget(cameraTrackerObject);

		CameraAction();
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		cameraMovePos = step.eventCameraPos;
	}

	protected void CameraAction() {
		ChemistEventPlayer.Instance.isCameraDialog = false;
		cameraTrackerObject.transform.position = new Vector3(cameraMovePos.x, cameraMovePos.y, cameraMovePos.y / 10);
		gameCamera.SetCameraPosition(cameraTrackerObject.transform.position);
		// Region data is refreshed with the raw position, while the camera uses the copy whose z
		// is y / 10.
		RegionDataManager.REFRESH_FIELD_ID(cameraMovePos);
		RegionDataManager.CHUNK_TEST(cameraMovePos, true);
		ChemistEventPlayer.Instance.DelayActionTime(delay);
	}
}
