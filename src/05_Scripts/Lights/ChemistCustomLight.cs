/*
 * Registers each instance with LightManager as soon as Unity wakes it.
 */
using UnityEngine;

public class ChemistCustomLight : MonoBehaviour
{
    private void Awake()
    {
        LightManager.REGISTER(this);
    }
}
