/*
 * Unity component whose two public calls change input and world pause together: activating enables
 * control and unpauses, while deactivating disables control and pauses.
 */
using UnityEngine;

public class TrelloController : MonoBehaviour
{
    public void ActivateController()
    {
        Debug.Log("ACTIVATE CONTROLLER!");
        ControllerManager.CONTROL_ACTIVE = true;
        World.PAUSE = false;
    }

    public void DeactivateController()
    {
        Debug.Log("DEACTIVATE CONTROLLER!");
        ControllerManager.CONTROL_ACTIVE = false;
        World.PAUSE = true;
    }
}
