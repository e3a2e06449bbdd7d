/*
 * Represents a building interior. On Awake it records an area from its BoxCollider2D, or only its
 * position, and registers itself and that area under fieldID. RefreshLight switches the listed
 * lights on in evening, night and midnight states. Subclasses can extend the protected virtual
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingInteriorProps : MonoBehaviour
{
    [SerializeField] protected GlobalEnum.FieldID fieldID;
    [SerializeField] protected List<GameObject> lightList;

    protected DimensionDummy dimension;

    protected virtual void Awake()
    {
        dimension = new DimensionDummy();
        BoxCollider2D _boxCollider = GetComponent<BoxCollider2D>();
        if (_boxCollider != null)
        {
            // The position plus the collider offset gives x and y, and the collider size gives w
            // and h. For example, position (10, 5) with offset (0, 1) and size (4, 3) gives 10, 6,
            // 4, 3.
            dimension.x = transform.position.x + _boxCollider.offset.x;
            dimension.y = transform.position.y + _boxCollider.offset.y;
            dimension.w = _boxCollider.size.x;
            dimension.h = _boxCollider.size.y;
        }
        else
        {
            // With no collider, only x and y are set.
            dimension.x = transform.position.x;
            dimension.y = transform.position.y;
        }

        // Registration runs in Awake, so an interior that starts inactive is registered only when
        // it is first activated.
        RegionDataManager.REGISTER(fieldID, this);
        FieldCheckerManager.REGISTER(fieldID, dimension);
    }

    public void RefreshLight()
    {
        if (lightList == null)
        {
            return;
        }

        TimeEnum.DayState _dayState = TimeManager.GET_CURRENT_DAYSTATE;
        // Seven states turn the lights on: the three EVENING, the three NIGHT and MIDNIGHT; every
        // other state turns them off.
        bool _isLightOn = _dayState == TimeEnum.DayState.EVENING || _dayState == TimeEnum.DayState.EVENING_2
            || _dayState == TimeEnum.DayState.EVENING_3 || _dayState == TimeEnum.DayState.NIGHT
            || _dayState == TimeEnum.DayState.NIGHT_2 || _dayState == TimeEnum.DayState.NIGHT_3
            || _dayState == TimeEnum.DayState.MIDNIGHT;

        for (int i = 0; i < lightList.Count; i++)
        {
            if (lightList[i] != null)
            {
                lightList[i].SetActive(_isLightOn);
            }
        }
    }

    public bool active
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    public DimensionDummy GetDimension { get { return dimension; } }
}
