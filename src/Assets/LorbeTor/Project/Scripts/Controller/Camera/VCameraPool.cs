/*
 * Scene component holding two inspector-editable dictionaries from GlobalEnum.FieldID to
 * Cinemachine virtual cameras, one general pool and one UI pool.
 */
using Pathfinding;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;
using Cinemachine;

public class VCameraPool : MonoBehaviour
{
    [System.Serializable]
    public class CameraVcamDict : SerializableDictionaryBase<GlobalEnum.FieldID, CinemachineVirtualCamera> { }
    [System.Serializable]
    public class CameraVcamUIDict : SerializableDictionaryBase<GlobalEnum.FieldID, CinemachineVirtualCamera> { }
    public CameraVcamDict cinemachineVCamPool;
    public CameraVcamUIDict cinemachineVCamUIPool;
}
