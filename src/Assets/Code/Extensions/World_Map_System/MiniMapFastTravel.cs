/*
 * Shows the active or inactive icon, based on the fast-travel state looked up by the marker's name
 * parsed as a fast-travel ID. If the name does not parse, the icons are left as they are.
 */
using UnityEngine;

public class MiniMapFastTravel : MiniMapMarker
{
    [SerializeField] private GameObject activeIcon = null;
    [SerializeField] private GameObject inactiveIcon = null;

    public void Refresh()
    {
        FastTravelEnum.FastTravelID _id;

        if(System.Enum.TryParse<FastTravelEnum.FastTravelID>(GetMarkerID, out _id))
        {
            bool _active = WorldMapManager.GET_FAST_TRAVEL_STATE_BY_ID(_id);
            inactiveIcon.SetActive(!_active);
            activeIcon.SetActive(_active);
		}
    }
}
