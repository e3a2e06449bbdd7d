/// <summary>
/// Camera step that plays the chosen main BGM, or stops the current track when the id is NONE,
/// calls OnNightStart after a play at night, then waits the delay.
/// </summary>
public class EventStepCameraBGM : EventStepCamera
{
	private AudioEnum.BGMID bgmID;

	public override void DoAction()
	{
		if (bgmID == AudioEnum.BGMID.NONE)
		{
			Chemist_BGM.STOP_MAIN_BGM(Chemist_BGM.GetCurrentBGM, 2f);
		}
		else
		{
			Chemist_BGM.PLAY_MAIN_BGM(bgmID, -1, 2f);
			if (TimeManager.IS_NIGHT_FROM_SETTING)
			{
				Chemist_BGM.OnNightStart(null, null);
			}
		}
		base.DoAction();
	}

	public override void Set(ChemistEventStep step)
	{
		base.Set(step);
		bgmID = step.GetEventCameraBGM;
	}
}
