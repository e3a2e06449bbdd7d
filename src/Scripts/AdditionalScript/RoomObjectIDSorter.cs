/// <summary>
/// A serializable holder for a room object ID kept as text. GetRoomObjectID parses it into the
/// furniture enum and returns NONE when the text does not parse.
/// </summary>
[System.Serializable]
public class RoomObjectIDSorter
{
    public string roomObjectID;

    public ChemistFurnitureEnum.RoomObjectID GetRoomObjectID
    {
        get
        {
            ChemistFurnitureEnum.RoomObjectID id;
            if (System.Enum.TryParse(this.roomObjectID, out id))
                return id;
            return ChemistFurnitureEnum.RoomObjectID.NONE;
        }
    }
}
