/*
 * Serializable record of one field enemy: its spawn slot, status, delay and loot.
 */
using System;

[Serializable]
public class TempSave_ENEMY_FIELD
{
    public MonsterEnum.MonsterID MONSTER_ID;
    public GlobalEnum.SpawnPointType SPAWN_POINT_TYPE;
    public int INDEX_POSITION;
    public BaseStatus STATUS;
    public int CURRENT_DELAY;
    public CollectItems_Dict LOOTS;
}
