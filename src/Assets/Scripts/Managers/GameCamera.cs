/*
 * Moves the camera rig after whichever virtual camera wins the ActiveVcam order, and switches
 * those cameras on and off for indoor fields, outdoors, events, npc close-ups and the room editor.
 * LateUpdate initializes itself from the world's player when none is stored yet. It then copies
 * the active camera's follow target x and y onto this transform, keeping z, plus the offset that
 * the Shake coroutine writes. Because of that order, turning one camera on does not require
 * turning the others off.
 */
using System;
using System.Collections;
using Cinemachine;
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    /// <summary>
    /// Set on Awake and cleared on destroy only while it still points to this object, so a newer
    /// instance is not wiped.
    /// </summary>
    public static GameCamera Instance;

    [SerializeField] private Camera gameplayCamera;
    [SerializeField] private VCameraPool vCameraPool;
    [SerializeField] private CinemachineVirtualCamera vcamOutdoor;
    [SerializeField] private CinemachineVirtualCamera vcamEvent;
    [SerializeField] private CinemachineVirtualCamera vcamEventDynamic;
    [SerializeField] private CinemachineVirtualCamera vcamNpc;
    [SerializeField] private CinemachineVirtualCamera vcamRoomEditor;
    [SerializeField] private float npcCameraBlendTime = 0.5f;

    private GameObject player;
    private CinemachineVirtualCamera vcamIndoor;
    private Vector3 shakeOffset;
    private Coroutine shakeRoutine;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Needs a non-null player; it resets every special camera, goes outdoors and snaps to the
    /// player, so the first frame does not start away from them.
    /// </summary>
    public void INIT(GameObject _player)
    {
        player = _player;
        vcamOutdoor.Follow = player.transform;
        ResetCamera();
        SetVCamOutdoor();
        SetCameraPosition(player.transform.position);
    }

    private void LateUpdate()
    {
        // Runs INIT as soon as the world has a player and none is stored yet.
        if (player == null && World.GET_PLAYER != null)
            INIT(World.GET_PLAYER.gameObject);

        CinemachineVirtualCamera _active = ActiveVcam;
        if (_active == null || _active.Follow == null)
            return;

        Vector3 _target = _active.Follow.position;
        // Keeps the rig's own z so only the plane position follows; shakeOffset is zero outside a
        // shake.
        transform.position = new Vector3(_target.x, _target.y, transform.position.z) + shakeOffset;
    }

    #region GAMEPLAY CAMERA
    public void SetVCamIndoor(GlobalEnum.FieldID _fieldID)
    {
        CinemachineVirtualCamera _vcam = null;
        if (vCameraPool != null && vCameraPool.cinemachineVCamPool != null && vCameraPool.cinemachineVCamPool.ContainsKey(_fieldID))
            _vcam = vCameraPool.cinemachineVCamPool[_fieldID];

        // Turns off the previous indoor camera only when it differs, so entering the same field
        // again does not switch it off and on.
        if (vcamIndoor != null && vcamIndoor != _vcam)
            vcamIndoor.gameObject.SetActive(false);

        vcamIndoor = _vcam;
        if (vcamIndoor != null)
        {
            if (player != null)
                vcamIndoor.Follow = player.transform;
            vcamIndoor.gameObject.SetActive(true);
            vcamOutdoor.gameObject.SetActive(false);
        }
        else
        {
            vcamOutdoor.gameObject.SetActive(true);
        }
    }

    public void SetVCamOutdoor()
    {
        if (vcamIndoor != null)
            vcamIndoor.gameObject.SetActive(false);

        vcamIndoor = null;
        vcamOutdoor.gameObject.SetActive(true);
    }

    public void SetCameraPosition(Vector3 _position)
    {
        transform.position = new Vector3(_position.x, _position.y, transform.position.z);
    }

    public void ResetCamera()
    {
        vcamNpc.gameObject.SetActive(false);
        vcamNpc.Follow = null;
        vcamRoomEditor.gameObject.SetActive(false);
        vcamRoomEditor.Follow = null;
        ResetVcamEvent();
        ResetVcamEventDynamic();
    }
    #endregion

    #region EVENT CAMERA
    public void SetEventCameraTarget(GameObject _target)
    {
        // A null target clears the follow, and LateUpdate then stops moving the rig while this
        // camera is active.
        vcamEvent.Follow = _target == null ? null : _target.transform;
    }

    public void SetEventDynamicCameraTarget(GameObject _target)
    {
        vcamEventDynamic.Follow = _target == null ? null : _target.transform;
    }

    public void SetVcamEvent()
    {
        vcamEvent.gameObject.SetActive(true);
    }

    public void SetVcamEventDynamic()
    {
        // Defaults to following the player when no target was set first, so LateUpdate still has
        // something to track.
        if (vcamEventDynamic.Follow == null && player != null)
            vcamEventDynamic.Follow = player.transform;

        vcamEventDynamic.gameObject.SetActive(true);
    }

    public void ResetVcamEvent()
    {
        vcamEvent.gameObject.SetActive(false);
        vcamEvent.Follow = null;
    }

    public void ResetVcamEventDynamic()
    {
        vcamEventDynamic.gameObject.SetActive(false);
        vcamEventDynamic.Follow = null;
    }
    #endregion

    #region NPC AND ROOM EDITOR CAMERA
    public void SetNpcCameraTarget(GameObject _npc, Action _onComplete)
    {
        vcamNpc.Follow = _npc.transform;
        vcamNpc.gameObject.SetActive(true);
        // Calls _onComplete after npcCameraBlendTime seconds instead of waiting on a blend event;
        // a null callback is allowed.
        LeanTween.delayedCall(npcCameraBlendTime, () => _onComplete?.Invoke());
    }

    public void SetVCamRoomEditor(Transform _target)
    {
        vcamRoomEditor.Follow = _target;
        vcamRoomEditor.gameObject.SetActive(true);
    }

    public void ResetVCamRoomEditor()
    {
        vcamRoomEditor.gameObject.SetActive(false);
        vcamRoomEditor.Follow = null;
    }
    #endregion

    #region SHAKE
    public void ShakeCamera(float _duration = 0.2f, float _power = 1f)
    {
        // A new shake replaces a running one instead of stacking offsets.
        if (shakeRoutine != null)
            StopCoroutine(shakeRoutine);

        shakeRoutine = StartCoroutine(Shake(_duration, _power));
    }

    private IEnumerator Shake(float _duration, float _power)
    {
        float _time = 0;
        // Each frame picks a new random offset inside a circle of radius _power; e.g. a duration
        // of 0.2 at 60 fps gives about 12 offsets.
        while (_time < _duration)
        {
            Vector2 _offset = UnityEngine.Random.insideUnitCircle * _power;
            shakeOffset = new Vector3(_offset.x, _offset.y, 0);
            _time += Time.deltaTime;
            yield return null;
        }

        // Clears the offset so the rig settles back on its target.
        shakeOffset = Vector3.zero;
        shakeRoutine = null;
    }
    #endregion

    public Vector3 GetViewportPosition(Vector3 _worldPosition)
    {
        return gameplayCamera.WorldToViewportPoint(_worldPosition);
    }

    private CinemachineVirtualCamera ActiveVcam
    {
        get
        {
            // Priority order is npc, room editor, dynamic event, event and indoor, with outdoor as
            // the fallback.
            if (vcamNpc.gameObject.activeSelf) return vcamNpc;
            if (vcamRoomEditor.gameObject.activeSelf) return vcamRoomEditor;
            if (vcamEventDynamic.gameObject.activeSelf) return vcamEventDynamic;
            if (vcamEvent.gameObject.activeSelf) return vcamEvent;
            if (vcamIndoor != null && vcamIndoor.gameObject.activeSelf) return vcamIndoor;
            return vcamOutdoor;
        }
    }
}
