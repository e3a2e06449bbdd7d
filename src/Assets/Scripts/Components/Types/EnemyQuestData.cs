/// <summary>
/// Serializable quest entry tying a field and monster ID to how many may spawn and to a
/// collect-items dictionary, all set by the constructor.
/// </summary>
[System.Serializable]
public class EnemyQuestData
{
    public GlobalEnum.FieldID fieldID;
    public MonsterEnum.MonsterID monsterID;
    public int totalCanSpawned;
    public CollectItems_Dict items;

    public EnemyQuestData(
        GlobalEnum.FieldID _fieldID, 
        MonsterEnum.MonsterID _monsterID, 
        int _totalCanSpawned, 
        CollectItems_Dict _items
        )
    {
        fieldID = _fieldID;
        monsterID = _monsterID;
        totalCanSpawned = _totalCanSpawned;
        items = _items;
    }
}
