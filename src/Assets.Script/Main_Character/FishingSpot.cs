/*
 * Per-spot fishing setup and state: required items and bait, a throw curve, struggle tuning
 * values, and scene objects toggled as the spot is used. ResetPathToDefault copies
 * defaultPathCurvePos into pathCurvePos. UpdatePath then shifts single points along x by the throw
 * power, and DisableSpot with the passed-out flag restores the copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishingSpot : MonoBehaviour
{
    [Header("Requirement")]
    [SerializeField] private List<ItemIDData> reqKeyItems;
    [SerializeField] private ItemIDData reqBait;

    [Header("Throw")]
    [SerializeField] private Vector3[] defaultPathCurvePos = new Vector3[4];
    [SerializeField] private float throwDistance;
    [SerializeField] private float timeThrow;
    [HideInInspector] public Vector3[] pathCurvePos;

    [Header("Struggle")]
    [SerializeField] private float hp;
    public float hpReduceMultiplier;
    public float hpRegenMultiplier;
    public float limitLine;
    public Vector2 limitLineY;
    public GameObject colliderLevel;
    [SerializeField] private GameObject limitExclamationMark;
    [SerializeField] private GameObject fishingArea;
    [SerializeField] private Collider2D interactCollider;

    public List<ItemIDData> ReqKeyItems => reqKeyItems;
    public ItemIDData ReqBait => reqBait;
    public float TimeThrow => timeThrow;
    public float GetHP => hp;
    public Collider2D GetInteractCollider => interactCollider;

    public bool ActiveLimitExclamationMark
    {
        // Reads false when no mark is assigned, and the setter is then ignored.
        get => limitExclamationMark != null && limitExclamationMark.activeSelf;
        set
        {
            if (limitExclamationMark != null) limitExclamationMark.SetActive(value);
        }
    }

    public void ResetPathToDefault()
    {
        // Clone gives a separate array, so UpdatePath never alters the defaults. A null default
        // yields an empty array, which makes every UpdatePath call return early.
        pathCurvePos = defaultPathCurvePos == null ? new Vector3[0] : (Vector3[])defaultPathCurvePos.Clone();
    }

    public void UpdatePath(float _power, int _index)
    {
        if (pathCurvePos == null || _index < 0 || _index >= pathCurvePos.Length) return;

        // The offset is built from the default point, not the current one, so repeated calls don't
        // add up. Power 0.5 with throwDistance 10 puts the point 5 units right of its default.
        pathCurvePos[_index] = defaultPathCurvePos[_index] + new Vector3(_power * throwDistance, 0f, 0f);
    }

    public void EnableSpot()
    {
        if (fishingArea != null) fishingArea.SetActive(true);
    }

    public void DisableSpot(bool _passedOut)
    {
        ActiveLimitExclamationMark = false;
        if (fishingArea != null) fishingArea.SetActive(false);
        if (_passedOut) ResetPathToDefault();
    }
}
