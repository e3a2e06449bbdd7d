/// <summary>
/// Serializable pair of a monster ID and a slain quantity.
/// </summary>
[System.Serializable]
public class EnemySlainData
{
    public MonsterEnum.MonsterID monsterID;
    public int qty;

    public EnemySlainData(MonsterEnum.MonsterID _monsterID, int _qty)
    {
        monsterID = _monsterID;
        qty = _qty;
    }
}
