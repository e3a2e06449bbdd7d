/*
 * Sets the FMOD Studio global parameter named in param to val (0 to 1) from the Inspector context
 * menu.
 */
using FMODUnity;
using UnityEngine;

public class DummyFmodGlobalParam : MonoBehaviour
{
    public string param;

    [Range(0, 1)]
    public float val;

    [ContextMenu("change")]
    public void SetGlobalParameter()
    {
        RuntimeManager.StudioSystem.setParameterByName(param, val);
    }
}
