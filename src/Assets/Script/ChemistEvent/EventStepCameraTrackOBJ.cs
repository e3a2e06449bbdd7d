/*
 * Makes the camera follow a given object, then schedules the step's delay right away without
 * waiting for the camera to arrive.
 */
using UnityEngine;

public class EventStepCameraTrackOBJ : EventStepCamera {
	private GameObject trackObject;
	
	public override void DoAction() {
		gameCamera.SetEventCameraTarget(trackObject);
		CameraAction();
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		trackObject = step.eventCameraTrackOBJ;
	}

	protected void CameraAction() {
		ChemistEventPlayer.Instance.isCameraDialog = false;
		ChemistEventPlayer.Instance.DelayActionTime(delay);
	}
}
