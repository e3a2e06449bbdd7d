/*
 * Shows a floating list built from a fixed pool of 10 InteractionInfo rows, created once in Awake
 * and stacked 20 units apart. Call fills the first rows from interactive objects or strings,
 * TargetChange highlights one row and moves the button hint level with it, and Hide clears every
 * row before deactivating the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInteractionUI : MonoBehaviour
{
    readonly Vector3 OFFSET = StaticParameter.VECTOR_ZERO;
    /// <summary>
    /// Row i sits at y = -20 * i, so row 3 is at -60.
    /// </summary>
    private const float INFO_GAP = -20f;

    [SerializeField]
    private InteractionInfo interactionInfoPrefab;
    [SerializeField]
    private Transform container;
    [SerializeField]
    private GameObject buttonHint;
    [SerializeField]
    private GameObject buttonHintR3;

    private List<InteractionInfo> interactionInfoList;

    void Awake()
    {
        interactionInfoList = new List<InteractionInfo>();
        Vector3 _newInfoPos = StaticParameter.VECTOR_ZERO;

        // Pool size 10 is also the loop bound in TargetChange and ResetInteractionInfo; a list
        // longer than 10 passed to Call indexes past the pool and throws.
        for (int i = 0; i < 10; i++) {
            InteractionInfo newInfo = Instantiate(interactionInfoPrefab, container);

            _newInfoPos.y = INFO_GAP * i;
            newInfo.transform.localPosition = _newInfoPos;

            interactionInfoList.Add(newInfo);
        }

        Hide();
    }

    public void Call(Vector3 _position, List<IInteractiveObject> _list) {
        gameObject.SetActive(true);

        ResetInteractionInfo();

        transform.localPosition = _position;

        for (int i = 0; i < _list.Count; i++) {
            interactionInfoList[i].Set(_list[i]);
        }

        // The R3 hint is shown only when there is more than one entry to move between.
        buttonHintR3.SetActive(_list.Count > 1);
    }

    public void Call(List<string> _list) {
        gameObject.SetActive(true);

        ResetInteractionInfo();

        for (int i = 0; i < _list.Count; i++) {
            interactionInfoList[i].Set(_list[i]);
        }

        buttonHintR3.SetActive(_list.Count > 1);
    }

    public void Hide() {
        ResetInteractionInfo();
        gameObject.SetActive(false);
    }

    public void TargetChange(int _index) {
        // -1 means no target and leaves the current highlight as it is.
        if (_index == -1) return;

        for(int i = 0; i < 10; i++) {
            if(interactionInfoList[i].isActive) interactionInfoList[i].OnCursorLeave();
        }

        interactionInfoList[_index].OnCursorIn(true);

        Vector3 _hintPos = buttonHint.transform.localPosition;
        _hintPos.y = INFO_GAP * _index;
        buttonHint.transform.localPosition = _hintPos;
    }

    private void ResetInteractionInfo() {
        for (int i = 0; i < 10; i++) {
            interactionInfoList[i].Hide();
        }
    }
}
