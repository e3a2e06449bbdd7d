/*
 * Camera step that spawns an emoticon under the event player's transform at a configured position,
 * then waits the delay.
 */
using UnityEngine;

public class EventStepCameraFXEmot : EventStepCamera
{
	private Vector3 emoticonPosition;

	private GlobalEnum.EmoticonIDEnum emoticonID;

	public override void DoAction()
	{
		BattleController.Instance.emoticonPoolingController.Spawn(emoticonID, ((Component)ChemistEventPlayer.Instance).transform, emoticonPosition, 1, false);
		base.DoAction();
	}

	public override void Set(ChemistEventStep step)
	{
		base.Set(step);
		emoticonID = step.GetEmoticon;
		// Depth is y / 10, so a camera position of (3, 5, 8) gives (3, 5, 0.5); the source z is
		// ignored.
		emoticonPosition = new Vector3(step.eventCameraPos.x, step.eventCameraPos.y, step.eventCameraPos.y / 10f);
	}
}
