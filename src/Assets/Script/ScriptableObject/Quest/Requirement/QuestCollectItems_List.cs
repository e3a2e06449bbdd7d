/*
 * Serializable item requirement made of an item name string, a required count and a hidden
 * requirementText. GetItem parses the name into an ItemID and falls back to EMPTY when the parse
 * fails.
 */
using UnityEngine;

[System.Serializable]
public class QuestCollectItems_List
{
    public string item;
    public int count;
    [HideInInspector] public string requirementText;

    public QuestCollectItems_List(string _item, int _count)
    {
        item = _item;
        count = _count;
    }

    public ItemEnum.ItemID GetItem
    {
        get
        {
            ItemEnum.ItemID id;
            if (System.Enum.TryParse(this.item, out id))
                return id;
            return ItemEnum.ItemID.EMPTY;
        }
    }
}
