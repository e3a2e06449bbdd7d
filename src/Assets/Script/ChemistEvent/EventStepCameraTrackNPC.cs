/*
 * Moves the event camera to an actor's position. Set replaces actorEvent with the actor named by
 * the camera NPC field and captures that position and the dynamic flag. Later actor movement is
 * therefore not followed, and region data is refreshed at Set time rather than when the step runs.
 */
using UnityEngine;

public class EventStepCameraTrackNPC : EventStepCamera {
	private NPCEnum.NpcID npcID;
	private Vector3 cameraMovePos;
	private bool isDynamic;
	
	public override void DoAction() {
		if (isDynamic) {
			gameCamera.SetEventDynamicCameraTarget(cameraTrackerPlayer);
			ChemistEventPlayer.Instance.isCameraDialog = false;
			// In dynamic mode the player tracker is tweened for 0.5 seconds to the captured
			// position, with z = y / 10, before the delay is scheduled.
			LeanTween.move(cameraTrackerPlayer, new Vector3(cameraMovePos.x, cameraMovePos.y, cameraMovePos.y / 10), 0.5f).setOnComplete(() => {
				ChemistEventPlayer.Instance.DelayActionTime(delay);
			});	
		}
		else {
			gameCamera.SetEventCameraTarget(actorEvent.GetActorGameObject);
			ChemistEventPlayer.Instance.isCameraDialog = false;
			cameraTrackerObject.transform.position = cameraMovePos;
			// This tween only animates a value from 0 to 1. It serves as a 0.33-second timer
			// before the delay is scheduled, and nothing moves.
			LeanTween.value(cameraTrackerObject, 0, 1, 0.33f).setOnComplete(() => {
				ChemistEventPlayer.Instance.DelayActionTime(delay);
			});
		}
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		npcID = step.GetEventActor;
		actorEvent = ActorEvent.GetActorEvent(step.GetEventCameraNPC);
		cameraMovePos = actorEvent.GetCurrentPosition;
		isDynamic = ChemistEventPlayer.Instance.IsDynamic;
		RegionDataManager.REFRESH_FIELD_ID(cameraMovePos);
		RegionDataManager.CHUNK_TEST(cameraMovePos, true);
	}
}
