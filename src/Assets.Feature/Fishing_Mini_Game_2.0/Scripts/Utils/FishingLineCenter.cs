/*
 * Places this object at the world midpoint of startPoint and endPoint plus offset when
 * AdjustPosition is called, and does nothing while either point is unassigned.
 */
using UnityEngine;

public class FishingLineCenter : MonoBehaviour
{
    [SerializeField] private Transform startPoint;
    [SerializeField] private Transform endPoint;
    [SerializeField] private Vector3 offset;

    public void AdjustPosition()
    {
        if (this.startPoint == null || this.endPoint == null) return;

        this.transform.position = Vector3.Lerp(this.startPoint.position, this.endPoint.position, 0.5f) + this.offset;
    }
}
