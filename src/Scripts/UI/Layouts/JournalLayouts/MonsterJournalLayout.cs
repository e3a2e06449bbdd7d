/*
 * Monster journal tab. SetMonsterLayout initialises both info pages, recreates one row per enemy,
 * and labels each row with its name, its row index as listID and its hover position.
 * RefreshJournalLayout is left as the base version.
 */
using UnityEngine;

public class MonsterJournalLayout : JournalLayout
{
    MonsterJournalInfo monsterInfo_1;
    MonsterJournalInfo monsterInfo_2;

    public void SetMonsterLayout()
    {
        monsterInfo_1 = (MonsterJournalInfo)GetJournalInfo;
        monsterInfo_2 = (MonsterJournalInfo)GetJournalInfo2;
        monsterInfo_1.Init();
        monsterInfo_2.Init();

        ClearButtons();
        row = monsterInfo_1.GetEnemyDataCount;
        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            JournalListButton tempJournalList = (JournalListButton)GetButtonByPosition(0, i);
            monsterInfo_1.GetMonsterData(i);
            tempJournalList.buttonTxt.text = monsterInfo_1.GetMonsterName(i);
            tempJournalList.listID = i;
            tempJournalList.AssignButtonListPosition();
        }
    }
}
