/// <summary>
/// A serializable kill-quest entry: a monster name stored as text, how many to defeat and an item
/// dictionary. GetMonster parses the name into the monster enum and falls back to NONE when parsing
/// fails.
/// </summary>
[System.Serializable]
public class QuestKillMonsters_List
{
    public string monster;
    public int count;
    public CollectItems_Dict items;

    public QuestKillMonsters_List(string _monster, int _count, CollectItems_Dict _items)
    {
        monster = _monster;
        count = _count;
        items = _items;
    }

    public MonsterEnum.MonsterID GetMonster
    {
        get
        {
            MonsterEnum.MonsterID id;
            if (System.Enum.TryParse(this.monster, out id))
                return id;
            return MonsterEnum.MonsterID.NONE;
        }
    }
}
