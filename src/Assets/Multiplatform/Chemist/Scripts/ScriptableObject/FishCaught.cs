/// <summary>
/// Serializable result of one catch. ITEM_ID defaults to EMPTY, and GOLD and QTY stay zero unless a
/// chest result fills them.
/// </summary>
[System.Serializable]
public class FishCaught
{
    public MiniGameEnum.FishID FISH_ID;
    public string FISH_NAME;
    public float LBS;
    public float LBS_BEST;
    public bool IS_BEST;
    public ItemEnum.ItemID ITEM_ID = ItemEnum.ItemID.EMPTY;
    public int GOLD;
    public int QTY;
}
