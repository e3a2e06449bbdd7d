/// <summary>
/// Camera step that sets the player's isCameraDialog flag, then waits the delay.
/// </summary>
public class EventStepCameraDialog : EventStepCamera
{
	public override void DoAction()
	{
		ChemistEventPlayer.Instance.isCameraDialog = true;
		base.DoAction();
	}

	public override void Set(ChemistEventStep step)
	{
		base.Set(step);
	}
}
