/*
 * Routes the shared ControllerActions set to whichever IControllableUI is currently targeted.
 * Awake takes the set from ControllerManager and subscribes to its last-input-type event, so
 * device changes reach ControllerManager.DeviceChange. SetControllableUI and BackToPreviousUI push
 * and pop screens through UIManager's active pool. When that pool empties, the world is unpaused
 * and control returns to the previous controller. Each frame, while both this component and
 * ControllerManager report active, button presses go to the target UI and directional input
 * becomes a single Navigate call.
 */
using System;
using System.Collections.Generic;
using InControl;
using PixelComrades;
using UnityEngine;

public class UIController : MonoBehaviour, IControllable
{
    private const float CONTROLLER_SENSITIVITY_THRESHOLD = 0.7f;
    private List<IControllableUI> currentActiveUI;
    private IControllableUI targetUI;

    private bool isActive;

    public ControllerActions controller { get; set; }
    public ControllerEnum.ControlType GetControllerType { get { return ControllerEnum.ControlType.UI; } }
    private BindingListenOptions controllerBindOption, keyboardBindOptions;
    public EventHandler OnBindingSuccess;
    public EventHandler OnBindingFail;

    private void Awake()
    {
        InitController();
    }

    public void DisableController()
    {
        isActive = false;
    }
    public void EnableController()
    {
        isActive = true;
    }
    /// <summary>
    /// True only when this component is enabled and ControllerManager's global flag is set. If
    /// either is off, Update reads no input.
    /// </summary>
    public bool IsControllerActive { get { return isActive && ControllerManager.CONTROL_ACTIVE; } }

    public void InitController()
    {
        controller = ControllerManager.GET_CONTROLLER;
        controller.OnLastInputTypeChanged += ChangeControlDisplay;
        currentActiveUI = new List<IControllableUI>();
    }

    /// <summary>
    /// Starts at GAME_PAD, so every source type other than a key binding is reported as a gamepad.
    /// </summary>
    private void ChangeControlDisplay(BindingSourceType obj)
    {
        ControllerEnum.ControllerDevice target = ControllerEnum.ControllerDevice.GAME_PAD;

        if (obj == BindingSourceType.DeviceBindingSource)
        {
            target = ControllerEnum.ControllerDevice.GAME_PAD;
        }

        if (obj == BindingSourceType.KeyBindingSource)
        {
            target = ControllerEnum.ControllerDevice.KEYBOARD;
        }

        ControllerManager.DeviceChange(target);
    }

    /// <summary>
    /// Adds the UI to UIManager's active pool only if it is absent. Calling this again for an open
    /// screen just retargets it, with no duplicate entry.
    /// </summary>
    public void SetControllableUI(IControllableUI _controllableUI)
    {
        if (!UIManager.CHECK_UI_FROM_ACTIVE_POOL(_controllableUI))
        {
            UIManager.ADD_ACTIVE_UI(_controllableUI);
        }
        targetUI = _controllableUI;
    }
    /// <summary>
    /// Removes the given UI if it is pooled. If any screens remain, it targets
    /// UIManager.PREVIOUS_ACTIVE_UI. If none remain, it hides UIManager.CHEMIST_LEGEND, clears
    /// World.PAUSE and hands control back through ControllerManager.
    /// </summary>
    public void BackToPreviousUI(IControllableUI _controllableUI)
    {
        if (UIManager.CHECK_UI_FROM_ACTIVE_POOL(_controllableUI))
        {
            UIManager.REMOVE_ACTIVE_UI(_controllableUI);
        }

        if (UIManager.ACTIVE_UI_COUNT > 0)
        {
            targetUI = UIManager.PREVIOUS_ACTIVE_UI;
        }
        else
        {
            UIManager.CHEMIST_LEGEND.Hide();
            World.PAUSE = false;
            ControllerManager.RETURN_TO_PREVIOUS_CONTROL();
        }
    }
    private void Update()
    {
        // UIAction and NavigateUI call targetUI without a null check, so a target must be set
        // before this component becomes active.
        if (!IsControllerActive)
        {
            return;
        }

        MouseMove();
        UIAction();
        NavigateUI();
    }

    private void MouseMove()
    {
    }

    /// <summary>
    /// Stops here if the target refuses input. Otherwise each action is checked independently, so
    /// several callbacks can fire in one frame.
    /// </summary>
    private void UIAction()
    {
        if (!targetUI.canInput())
        {
            return;
        }

        if (controller.ACTION_1_BUTTON.WasPressed)
        {
            this.targetUI.OnSquareButtonPress();
        }

        // Confirm accepts CONFIRM_BUTTON or ENTER_BUTTON. Cancel below likewise accepts
        // CANCEL_BUTTON or ESC_BUTTON.
        if (controller.CONFIRM_BUTTON.WasPressed || controller.ENTER_BUTTON.WasPressed)
        {
            this.targetUI.OnXButtonPress();
        }

        // Follows the last device reported to ControllerManager: the keyboard uses the key query,
        // and anything else uses the active gamepad. A confirm press also satisfies this check, so
        // OnXButtonPress and OnAnyButtonPress can both fire for one press.
        if (ControllerManager.GET_CURRENT_ACTIVE_DEVICE == ControllerEnum.ControllerDevice.KEYBOARD)
        {
            if (controller.OnAnyKeyPressed())
            {
                this.targetUI.OnAnyButtonPress();
            }
        }
        else
        {
            if (controller.OnAnyButtonPressed())
            {
                this.targetUI.OnAnyButtonPress();
            }
        }

        if (controller.CANCEL_BUTTON.WasPressed || controller.ESC_BUTTON.WasPressed)
        {
            this.targetUI.OnCircleButtonPress();
        }

        if (controller.ACTION_2_BUTTON.WasPressed)
        {
            this.targetUI.OnTriangleButtonPress();
        }

        if (controller.SELECT_BUTTON.WasPressed)
        {
            this.targetUI.OnSelectButtonPress();
        }

        if (controller.START_BUTTON.WasPressed)
        {
            this.targetUI.OnStartButtonPress();
        }

        // Left sends -1 and right sends +1. Both fire in the same frame if both actions were
        // pressed.
        if (controller.CHANGE_PAGE_LEFT.WasPressed)
        {
            this.targetUI.ChangeUIPage(-1);
        }

        if (controller.CHANGE_PAGE_RIGHT.WasPressed)
        {
            this.targetUI.ChangeUIPage(1);
        }
    }

    /// <summary>
    /// Navigate runs every frame that the target allows navigation, with (0, 0) when nothing is
    /// pressed. Left wins over right, and up over down. Up maps to -1 and down to +1, so holding
    /// Down until it repeats yields Navigate(0, 1).
    /// </summary>
    private void NavigateUI()
    {
        if (!targetUI.canNavigate())
        {
            return;
        }
        int moveX = 0, moveY = 0;

        if (controller.Left.WasPressed || controller.Left.WasRepeated || controller.SHORTCUT_LEFT.WasPressed || controller.SHORTCUT_LEFT.WasRepeated)
        {
            moveX = -1;
        }
        else if (controller.Right.WasPressed || controller.Right.WasRepeated || controller.SHORTCUT_RIGHT.WasPressed || controller.SHORTCUT_RIGHT.WasRepeated)
        {
            moveX = 1;
        }

        if (controller.Up.WasPressed || controller.Up.WasRepeated || controller.SHORTCUT_UP.WasPressed || controller.SHORTCUT_UP.WasRepeated)
        {
            moveY = -1;
        }
        else if (controller.Down.WasPressed || controller.Down.WasRepeated || controller.SHORTCUT_DOWN.WasPressed || controller.SHORTCUT_DOWN.WasRepeated)
        {
            moveY = 1;
        }
        targetUI.Navigate(moveX, moveY);
    }
}
