/*
 * Snaps this object back to a fixed local position, set in the Inspector, on AdjustPosition.
 */
using UnityEngine;

public class FishingLineStart : MonoBehaviour
{
    [SerializeField] private Vector3 defaultLocalPosition;

    public void AdjustPosition()
    {
        this.transform.localPosition = this.defaultLocalPosition;
    }
}
