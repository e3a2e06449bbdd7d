/*
 * Holds an Inspector-set array of MainController references; it has no behaviour of its own.
 */
using UnityEngine;

public class ControllerPool : MonoBehaviour
{
    public MainController[] _controllerList;
}
