/*
 * Links a map region to this object's 2D collider, registers with RegionDataManager on Awake, and
 * tests whether a point falls inside the collider.
 */
using UnityEngine;

public class FieldArea : MonoBehaviour
{
    public GlobalEnum.MapRegion mapRegion;

    private Collider2D areaCollider;

    private void Awake()
    {
        areaCollider = GetComponent<Collider2D>();
        RegionDataManager.REGISTER_FIELD_AREA_REGION(this);
    }

    public bool InFieldArea(Vector3 _position)
    {
        if (areaCollider == null)
        {
            areaCollider = GetComponent<Collider2D>();
        }

        return areaCollider != null && areaCollider.OverlapPoint(_position);
    }
}
