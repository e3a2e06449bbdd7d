/*
 * Wraps Unity's Debug.Log so any object can be logged through one static call.
 */
using UnityEngine;

public static class FungsiPembantu
{
    public static void DEBUG_LOG(object _message)
    {
        Debug.Log(_message);
    }
}
