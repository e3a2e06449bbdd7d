/// <summary>
/// Serializable record of a fish ID, a total count and a best weight. Clone overwrites all three
/// fields from another record, so an existing instance is updated in place instead of being
/// replaced.
/// </summary>
[System.Serializable]
public class FishRecord
{
    public MiniGameEnum.FishID FISH_ID;
    public int TOTAL;
    public float BEST_LBS;

    public FishRecord() { }

    public FishRecord(MiniGameEnum.FishID _fishID, int _total, float _bestLbs)
    {
        FISH_ID = _fishID;
        TOTAL = _total;
        BEST_LBS = _bestLbs;
    }

    public void Clone(FishRecord _record)
    {
        FISH_ID = _record.FISH_ID;
        TOTAL = _record.TOTAL;
        BEST_LBS = _record.BEST_LBS;
    }
}
