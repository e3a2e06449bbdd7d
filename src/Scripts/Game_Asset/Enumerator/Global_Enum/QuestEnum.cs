/*
 * Sorts quest requirements, the item kinds a quest can ask to collect, and reward kinds. Each set
 * is numbered from zero in declaration order.
 */
using UnityEngine;

namespace QuestEnum{
   
    public enum QuestRequirementType{
        NONE,
        COLLECT_ITEMS,
        KILL_MONSTERS,
        TALK_TO_NPC,
        TRIGGER_EVENT,
        ITEM_DELIVERY,
        PROGRESSION
    }
    
    public enum QuestCollectType{
        MATERIAL,
        MINERAL,
        POTION,
        FOOD,
        KEY_ITEM
    }

    [System.Serializable]
    public enum QuestRewardType{
        SILVER_COINS,
        LEAF_COINS,
        FRIENDSHIP_POINT,
        ITEM
    }
}
