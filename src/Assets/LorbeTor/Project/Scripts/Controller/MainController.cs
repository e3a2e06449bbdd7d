/*
 * Base for the mode controllers. Awake calls the subclass's Init, which sets controlType, and then
 * records InputManager's current active device. Subclasses override ReadButtonInput and
 * ReadAxisInput with their own handling.
 */
using InControl;
using UnityEngine;

public class MainController : MonoBehaviour
{
    protected ControllerEnum.ControlType controlType;

    protected bool isActive = false;
    protected InputDevice controllerDevice;

    public ControllerEnum.ControlType GetControlType { get { return controlType; } }

    private void Awake()
    {
        Init();
        controllerDevice = InputManager.ActiveDevice;
        ControllerActions.CreateWithJoystickBindings();
    }

    private void Update()
    {
    }

    protected virtual void Init()
    {

    }

    protected virtual void ReadButtonInput()
    {

    }

    protected virtual void ReadAxisInput()
    {

    }

    public virtual void DisableControl()
    {
        isActive = false;
    }

    public virtual void EnableControl()
    {
        // Activation waits 0.1 seconds through Invoke, while DisableControl takes effect at once.
        // A DisableControl call inside that window is undone when ActivateControl runs.
        Invoke(nameof(ActivateControl), 0.1f);
    }

    private void ActivateControl()
    {
        isActive = true;
    }
}
