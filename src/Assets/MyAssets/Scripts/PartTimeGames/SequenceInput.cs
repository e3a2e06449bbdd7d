/*
 * Shows one pooled input of a sequence row. Set reveals the sprite for one direction at a given
 * position and marks the slot in use; Correct or Hide frees it for the next pattern.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

public class SequenceInput : MonoBehaviour
{
    [SerializeField] private MiniGameInputSpriteDict sequenceObjectSpriteDict;
    private List<MiniGameEnum.MiniGameInputID> diagnoseObjectIDList;
    private MiniGameEnum.MiniGameInputID currentID;
    private bool _isActive;

    private void Awake()
    {
        diagnoseObjectIDList = new List<MiniGameEnum.MiniGameInputID>();
        diagnoseObjectIDList.Add(MiniGameEnum.MiniGameInputID.DOWN);
        diagnoseObjectIDList.Add(MiniGameEnum.MiniGameInputID.TOP);
        diagnoseObjectIDList.Add(MiniGameEnum.MiniGameInputID.LEFT);
        diagnoseObjectIDList.Add(MiniGameEnum.MiniGameInputID.RIGHT);
    }

    public void Set(MiniGameEnum.MiniGameInputID _id, Vector3 _pos)
    {
        gameObject.SetActive(true);
        // All four variants are hidden first, so a reused slot never shows its old direction next
        // to the new one.
        for (int i = 0; i < diagnoseObjectIDList.Count; i++)
            sequenceObjectSpriteDict[diagnoseObjectIDList[i]].SetActive(false);
        sequenceObjectSpriteDict[_id].SetActive(true);
        currentID = _id;
        transform.localPosition = _pos;

        _isActive = true;
    }

    public void Correct()
    {
        Hide();
    }

    public void Wrong()
    {
    }

    public void Remove()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        _isActive = false;
    }

    /// <summary>
    /// Always false; the pool search in SequenceGame uses isActive instead.
    /// </summary>
    public bool isReady => false;
    public bool isActive => _isActive;
    public MiniGameEnum.MiniGameInputID GetInputID => currentID;
}
