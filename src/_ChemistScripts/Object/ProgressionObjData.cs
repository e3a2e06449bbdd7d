/// <summary>
/// Serializable active flag for a progression object, with the ID stored as its enum name.
/// GetProgressionID parses the name back and gives NONE when no member matches. The setter stores
/// the name. Clone copies both fields and ignores null.
/// </summary>
[System.Serializable]
public class ProgressionObjData
{
    public string progressObjID;
    public bool isActive;

    public ChemistProgressionObjEnum.ProgressObjID GetProgressionID
    {
        get
        {
            ChemistProgressionObjEnum.ProgressObjID id;
            if (System.Enum.TryParse(this.progressObjID, out id))
                return id;
            return ChemistProgressionObjEnum.ProgressObjID.NONE;
        }
        set => progressObjID = value.ToString();
    }

    public void Clone(ProgressionObjData target)
    {
        if (target == null)
            return;

        this.progressObjID = target.progressObjID;
        this.isActive = target.isActive;
    }
}
