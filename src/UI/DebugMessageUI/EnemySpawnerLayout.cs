/*
 * Debug list of spawnable enemies. The first refresh goes through every MonsterID, keeps those the
 * pooling controller returns data for, and builds a one-column grid with one button per enemy.
 * Later refreshes use the base refresh and do not rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemySpawnerLayout : ChemistGridUILayout
{
    private List<EnemyData> enemyDataList;
    private bool init = false;
    public override void RefreshLayout()
    {
        // The init flag keeps the buttons from being recreated every time the screen opens.
        if (!init)
        {
            ClearButtons();
            enemyDataList = new List<EnemyData>();
            List<MonsterEnum.MonsterID> monsterIDList = System.Enum.GetValues(typeof(MonsterEnum.MonsterID)).Cast<MonsterEnum.MonsterID>().ToList();

            EnemyData enemyData;

            for (int i = 0; i < monsterIDList.Count; i++)
            {
                enemyData = BattleController.Instance.enemyPoolingController.GetEnemyData(monsterIDList[i]);
                // IDs without data are skipped, so button i matches enemyDataList[i], not
                // monsterIDList[i].
                if(enemyData != null)
                {
                    enemyDataList.Add(enemyData);
                }
            }
            row = enemyDataList.Count;
            col = 1;
            CreateButtons();

            EnemySpawnerListButton button;
            for (int i = 0; i < row; i++)
            {
                button = (EnemySpawnerListButton)chemistButtonAr[0, i];
                button.AssignButtonListPosition();
                button.SetEnemyData(enemyDataList[i]);
            }
            init = true;
        }
        else
        {
            base.RefreshLayout();
        }
    }

    /// <summary>
    /// A language change only runs the base refresh; the buttons and their enemy data are kept.
    /// </summary>
    public override void OnLanguageChange()
    {
        base.RefreshLayout();
    }
}
