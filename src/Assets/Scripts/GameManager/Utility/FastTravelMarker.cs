using UnityEngine;

//Pin of a fast travel point (named after its FastTravelID), the player can teleport there once it is open
public class FastTravelMarker : MapMarker
{
    [SerializeField] private GlobalEnum.FieldID fieldID;
    [SerializeField] private GameObject activeIcon;
    [SerializeField] private GameObject inactiveIcon;

    public void Refresh()
    {
        bool _active = WorldMapManager.GET_FAST_TRAVEL_STATE_BY_ID(GetFastTravelID);
        inactiveIcon.SetActive(!_active);
        activeIcon.SetActive(_active);
    }

    public FastTravelEnum.FastTravelID GetFastTravelID
    {
        get
        {
            FastTravelEnum.FastTravelID _id = FastTravelEnum.FastTravelID.NONE;
            System.Enum.TryParse<FastTravelEnum.FastTravelID>(gameObject.name, out _id);
            return _id;
        }
    }

    public GlobalEnum.FieldID GetFieldID { get { return fieldID; } }
}
