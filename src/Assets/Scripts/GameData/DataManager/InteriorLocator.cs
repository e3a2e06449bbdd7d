/*
 * Registers this object with RegionDataManager under its fieldID on Awake.
 */
using UnityEngine;

public class InteriorLocator : MonoBehaviour
{
    [SerializeField] private GlobalEnum.FieldID fieldID;

    private void Awake()
    {
        RegionDataManager.REGISTER(fieldID, this);
    }
}
