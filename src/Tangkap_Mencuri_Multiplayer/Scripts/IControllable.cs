/// <summary>
/// Contract for objects that report a control type and can be switched on and off.
/// </summary>
public interface IControllable
{
    ControllerEnum.ControlType GetControllerType { get; }

    void EnableController();

    void DisableController();
}
