/*
 * Material journal tab. SetMaterialLayout initialises both info pages and rebuilds rows from the
 * first page's material count. RefreshJournalLayout labels the rows and keeps OTHERS_HEADER_ID as
 * an inactive misc header.
 */
using UnityEngine;

public class MaterialJournalLayout : JournalLayout
{
    MaterialJournalInfo materialInfo_1;
    MaterialJournalInfo materialInfo_2;

    public void SetMaterialLayout()
    {
        materialInfo_1 = (MaterialJournalInfo)GetJournalInfo;
        materialInfo_2 = (MaterialJournalInfo)GetJournalInfo2;
        materialInfo_1.Init();
        materialInfo_2.Init();

        ClearButtons();
        row = (int)materialInfo_1.GetMaterialDataCount;
        CreateButtons();
    }

    public override void RefreshJournalLayout()
    {
        base.RefreshJournalLayout();
        ItemData tempData;
        int id = 0;
        // As in the food tab, id advances only on non-header rows. The header row takes no
        // material, and every row after it reads the entry one index lower.
        for (int i = 0; i < row; i++)
        {
            if(i != materialInfo_1.OTHERS_HEADER_ID)
            {
                JournalListButton tempJournalList = (JournalListButton)GetButtonByPosition(0, i);
                tempData = materialInfo_1.GetMaterialData(id);
                tempJournalList.buttonTxt.text = materialInfo_1.GetMaterialName(id);
                tempJournalList.listID = id;
                tempJournalList.isNew = JournalNotificationManager.CHECK_NOTIFICATION(tempData.itemID);
                tempJournalList.AssignButtonListPosition();
                id++;
            }
        }
        ((JournalListButton)GetButtonByPosition(0, materialInfo_1.OTHERS_HEADER_ID)).SetInactiveList(FungsiJagat.GetLocalizeText("UI/UI_CARPENTER_CATEGORY_MISC"));
    }
}
