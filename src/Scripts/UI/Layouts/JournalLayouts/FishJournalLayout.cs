/// <summary>
/// Fish journal tab. SetJournalLayout initialises both fish info pages and rebuilds one row per
/// fish, and RefreshJournalLayout labels each row with its fish name, uses the row index as listID
/// and records the hover position. There is no header row, so row index and data index match.
/// </summary>
public class FishJournalLayout : JournalLayout
{
    FishJournalInfo fishInfo_1;
    FishJournalInfo fishInfo_2;

    public override void SetJournalLayout()
    {
        base.SetJournalLayout();
        fishInfo_1 = (FishJournalInfo)GetJournalInfo;
        fishInfo_2 = (FishJournalInfo)GetJournalInfo2;
        fishInfo_1.Init();
        fishInfo_2.Init();

        ClearButtons();
        row = fishInfo_1.GetFishCount;
        CreateButtons();
    }

    public override void RefreshJournalLayout()
    {
        base.RefreshJournalLayout();

        for (int i = 0; i < row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)GetButtonByPosition(0, i);
            tempJournalList.buttonTxt.text = fishInfo_1.GetFishName(i);
            tempJournalList.listID = i;
            tempJournalList.AssignButtonListPosition();
        }
    }

    void AddKeyItemRecipe()
    {

    }
}
