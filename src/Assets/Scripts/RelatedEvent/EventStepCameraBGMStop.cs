/// <summary>
/// Camera step that asks for BGM NONE, then waits the step's delay.
/// </summary>
public class EventStepCameraBGMStop : EventStepCamera
{
	public override void DoAction()
	{
		Chemist_BGM.PLAY_MAIN_BGM(AudioEnum.BGMID.NONE, -1, 2f);
		base.DoAction();
	}
}
