/*
 * Game-mode controller. Init tags the instance as GAME. ReadButtonInput logs two joystick buttons
 * and asks ControllerManager to switch to TITLE control when button 3 is pressed. ReadAxisInput
 * stores the raw horizontal and vertical axes in the serialized fields.
 */
using PixelComrades;
using UnityEngine;

public class CharacterController : MainController
{
    [SerializeField]
    private float _axisX;
    [SerializeField]
    private float _axisY;

    private PlayerCharacter _character;

    protected override void Init()
    {
        controlType = ControllerEnum.ControlType.GAME;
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
    }

    protected override void ReadAxisInput()
    {
        // Each axis is rewritten on every call, with exactly 0 when the axis reads 0. A released
        // stick therefore never leaves the previous frame's value behind.
        if (Input.GetAxis("Horizontal") != 0)
        {
            _axisX = Input.GetAxis("Horizontal");
        }
        else
        {
            _axisX = 0f;
        }

        if (Input.GetAxis("Vertical") != 0)
        {
            _axisY = Input.GetAxis("Vertical");
        }
        else
        {
            _axisY = 0f;
        }
    }

    public override void EnableControl()
    {
        base.EnableControl();
    }
}
