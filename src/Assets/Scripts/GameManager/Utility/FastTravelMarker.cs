using UnityEngine;

//Pin of a fast travel point (named after its FastTravelID), shown once it is open : the player can teleport there
public class FastTravelMarker : MapMarker
{
    [SerializeField] private GlobalEnum.FieldID fieldID;

    public void Refresh()
    {
        gameObject.SetActive(WorldMapManager.GET_FAST_TRAVEL_STATE_BY_ID(GetFastTravelID));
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
