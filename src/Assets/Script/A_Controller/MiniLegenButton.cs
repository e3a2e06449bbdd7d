/*
 * Shows the controller sprite for one legend ID on a small icon, set in Awake and refreshed on
 * each OnDeviceChange.
 */
using UnityEngine;

public class MiniLegenButton : MonoBehaviour
{
    #region DATA
    [SerializeField] private tk2dSprite buttonIcon;
    [SerializeField] private ControllerEnum.LegendID actionLegend;
    #endregion

    #region METHOD
    private void Awake()
    {
        ControllerManager.OnDeviceChange += OnDeviceChange;
        buttonIcon.SetSprite(ControllerManager.GET_CONTROLLER_SPRITE_BY_LEGEND_ID(actionLegend));
    }
    private void OnDestroy()
    {
        // Removing the handler stops the static event from reaching this destroyed object.
        ControllerManager.OnDeviceChange -= OnDeviceChange;
    }
    private void OnDeviceChange(object s, System.EventArgs e)
    {
        buttonIcon.SetSprite(ControllerManager.GET_CONTROLLER_SPRITE_BY_LEGEND_ID(actionLegend));
    }
    #endregion
}
