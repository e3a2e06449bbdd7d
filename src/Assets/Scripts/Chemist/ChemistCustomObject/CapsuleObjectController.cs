/*
 * Shows the before or after object of a capsule according to its collected flag in
 * ChemistObjectManager.capsuleDict, read only once in Awake. A missing entry, or an unparseable
 * capsuleID (mapped to NONE), counts as not collected, and later changes to the flag are not
 * reflected.
 */
using System;
using UnityEngine;

public class CapsuleObjectController : MonoBehaviour
{
    [SerializeField] private GameObject before;
    [SerializeField] private GameObject after;

    [HideInInspector] public string capsuleID;
    
    private void Awake()
    {
        SetCapsuleState();
    }

    void SetCapsuleState()
    {
        bool capsuleState = false;

        if (ChemistObjectManager.capsuleDict.ContainsKey(GetCapsuleID))
        {
            capsuleState = ChemistObjectManager.capsuleDict[GetCapsuleID];
        }
        before.SetActive(!capsuleState);
        after.SetActive(capsuleState);
    }

    private GlobalEnum.CapsuleID GetCapsuleID
    {
        get
        {
            GlobalEnum.CapsuleID tempCapsule;
            if (!Enum.TryParse(capsuleID, out tempCapsule)) { return GlobalEnum.CapsuleID.NONE; }
            return tempCapsule;
        }
        set
        {
            capsuleID = value.ToString();
        }
    }
}
