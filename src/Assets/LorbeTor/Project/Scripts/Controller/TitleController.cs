/*
 * Title-mode controller that tags itself as TITLE in Init. Its button reader logs joystick
 * buttons, switches to GAME control on button 0 and to TITLE on button 3.
 */
using PixelComrades;
using UnityEngine;

public class TitleController : MainController
{
    protected override void Init()
    {
        controlType = ControllerEnum.ControlType.TITLE;
    }

    protected override void ReadButtonInput()
    {
        if (Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
            Debug.Log("TITLE B");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button3))
        {
            Debug.Log("TITLE Y");
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.TITLE);
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            Debug.Log("GO TO GAME");
            ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
        }
        // Runs on every call, not only after a press, so an empty inputString is logged whenever
        // nothing was typed.
        Debug.Log("BUTTON PRESS : " + Input.inputString);
    }

    protected override void ReadAxisInput()
    {
        Debug.Log("THIS IS READ AXIS INPUT ON CHARACTER CONTROLLER");
    }
}
