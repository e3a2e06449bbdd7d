/*
 * Keeps static battle records: kills per monster and the quest enemies still allowed to spawn. It
 * broadcasts each kill and each item pickup through static events. INIT or LoadData must run
 * before any logging or quest call, since every method reads the lists they create. SaveData hands
 * both lists to the shared save object, and LoadData rebuilds them from a save.
 */
using System;
using System.Collections.Generic;

public static class BattleManager
{
    /// <summary>
    /// Holds one entry per monster ID; qty counts that monster's kills.
    /// </summary>
    private static List<EnemySlainData> enemySlainDataList;
    private static List<EnemyQuestData> enemyQuestDataList;

    public static Action<MonsterEnum.MonsterID> EventEnemySlain;
    public static Action<ItemData> EventItemObtained;

    public static void INIT()
    {
        RESET();
    }

    public static void RESET()
    {
        enemySlainDataList = new List<EnemySlainData>();
        enemyQuestDataList = new List<EnemyQuestData>();
    }

    #region LOG
    public static void ADD_LOG_MONSTER(MonsterEnum.MonsterID _monsterID)
    {
        // The first kill of a monster adds an entry with qty 1 and posts a journal notification;
        // later kills only raise qty. The achievement check and the event run on every kill.
        EnemySlainData _data = enemySlainDataList.Find(_e => _e.monsterID == _monsterID);
        if (_data == null)
        {
            enemySlainDataList.Add(new EnemySlainData(_monsterID, 1));
            JournalNotificationManager.ADD_NOTIFICATION(_monsterID);
        }
        else
        {
            _data.qty += 1;
        }

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.DEFEAT_ENEMY, 1);
        EventEnemySlain?.Invoke(_monsterID);
    }

    public static void ADD_LOG_ITEM(ItemData _itemData)
    {
        if (_itemData == null)
            return;

        EventItemObtained?.Invoke(_itemData);
    }
    #endregion

    #region QUEST ENEMY
    public static void AddEnemyQuestData(EnemyQuestData _data)
    {
        // Duplicates by monster ID are dropped, so the first entry added for an ID is kept.
        if (IsHaveEnemyQuestData(_data.monsterID))
            return;

        enemyQuestDataList.Add(_data);
    }

    public static bool IsHaveEnemyQuestData(MonsterEnum.MonsterID _monsterID)
    {
        return enemyQuestDataList.Find(_e => _e.monsterID == _monsterID) != null;
    }

    public static void RemoveEnemyQuestData(MonsterEnum.MonsterID _monsterID)
    {
        EnemyQuestData _data = enemyQuestDataList.Find(_e => _e.monsterID == _monsterID);
        if (_data == null)
            return;

        // Each call uses up one spawn: with totalCanSpawned 2, the entry is removed on the second
        // call.
        _data.totalCanSpawned -= 1;
        if (_data.totalCanSpawned <= 0)
            enemyQuestDataList.Remove(_data);
    }
    #endregion

    #region SAVE SYSTEM
    public static void SaveData()
    {
        // The live lists are assigned, not copied, so later changes show in the save object until
        // LoadData replaces them.
        SaveSystemManager.saveObject.enemySlainDatas = enemySlainDataList;
        SaveSystemManager.saveObject.enemyQuestDatas = enemyQuestDataList;
    }

    public static void LoadData(SaveObject save)
    {
        // The saved lists are copied, so later edits here leave the save's own lists unchanged; a
        // missing list loads as empty.
        enemySlainDataList = save.enemySlainDatas != null ? new List<EnemySlainData>(save.enemySlainDatas) : new List<EnemySlainData>();
        enemyQuestDataList = save.enemyQuestDatas != null ? new List<EnemyQuestData>(save.enemyQuestDatas) : new List<EnemyQuestData>();
    }
    #endregion
}
