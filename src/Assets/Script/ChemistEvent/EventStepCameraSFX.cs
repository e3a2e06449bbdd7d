/*
 * Plays a one-shot sound at a chosen position and finishes the step at once. A zero eventCameraPos
 * means the player's current position, captured when Set runs.
 */
using UnityEngine;

public class EventStepCameraSFX : EventStepCamera {
	private Vector3 sfxPosition;
	private AudioEnum.SFXID sfxID;

	public override void DoAction() {
		Chemist_SFX.PLAY_SFX_ONE_SHOT(sfxID, sfxPosition);
		base.DoAction();
	}
	
	public override void Set(ChemistEventStep step) {
		base.Set(step);
		sfxID = step.GetEventCameraSFX;
		// A nonzero position gets z = y / 10, so (2, 50, 0) plays at (2, 50, 5).
		sfxPosition = step.eventCameraPos == Vector3.zero ? World.GET_PLAYER.POSITION : new Vector3(step.eventCameraPos.x, step.eventCameraPos.y, step.eventCameraPos.y / 10);
	}
}
