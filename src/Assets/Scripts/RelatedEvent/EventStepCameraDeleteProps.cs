/// <summary>
/// Camera step that passes its props index string to ChemistEventPlayer.DeleteActiveProps, then
/// waits the delay.
/// </summary>
public class EventStepCameraDeleteProps : EventStepCamera
{
	private string propsIndex;

	public override void DoAction()
	{
		ChemistEventPlayer.Instance.DeleteActiveProps(propsIndex);
		base.DoAction();
	}

	public override void Set(ChemistEventStep step)
	{
		base.Set(step);
		propsIndex = step.eventCameraPropsIndex;
	}
}
