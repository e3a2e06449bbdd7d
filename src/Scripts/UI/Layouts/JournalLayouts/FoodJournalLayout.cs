/*
 * Food journal tab whose list mixes food entries with one inactive cooking header row at
 * COOKING_HEADER_ID. SetJournalLayout builds the rows and marks the header, RefreshJournalLayout
 * labels the other rows, and OnLanguageChange relabels the header.
 */
using UnityEngine;

public class FoodJournalLayout : JournalLayout
{
    FoodJournalInfo foodInfo_1;
    FoodJournalInfo foodInfo_2;
    JournalListButton recipeHeaderList;

    public override void SetJournalLayout()
    {
        foodInfo_1 = (FoodJournalInfo)GetJournalInfo;
        foodInfo_2 = (FoodJournalInfo)GetJournalInfo2;
        foodInfo_1.Init();
        foodInfo_2.Init();

        ClearButtons();
        row = (int)foodInfo_1.GetFoodDataCount;
        CreateButtons();

        recipeHeaderList = (JournalListButton)GetButtonByPosition(0, foodInfo_1.COOKING_HEADER_ID);
        recipeHeaderList.SetInactiveList(FungsiJagat.GetLocalizeText("UI/UI_COOKING"));
    }

    public override void RefreshJournalLayout()
    {
        base.RefreshJournalLayout();
        ItemData tempData;
        int id = 0;
        // The data index id skips the header. With the header at row 3, row 4 shows food 3 with
        // listID 3. Each row's new marker follows the notification state of its item ID.
        for (int i = 0; i < row; i++)
        {
            if (i != foodInfo_1.COOKING_HEADER_ID)
            {
                JournalListButton tempJournalList = (JournalListButton)GetButtonByPosition(0, i);
                tempData = foodInfo_1.GetFoodData(id);
                tempJournalList.buttonTxt.text = foodInfo_1.GetFoodName(id);
                tempJournalList.listID = id;
                tempJournalList.isNew = JournalNotificationManager.CHECK_NOTIFICATION(tempData.itemID);
                tempJournalList.AssignButtonListPosition();
                id++;
            }
        }
    }

    public override void OnLanguageChange()
    {
        base.OnLanguageChange();
        recipeHeaderList.SetInactiveList(FungsiJagat.GetLocalizeText("UI/UI_COOKING"));
    }
}
