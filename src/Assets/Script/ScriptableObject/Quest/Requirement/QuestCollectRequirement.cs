/*
 * Tracks a quest goal of holding set quantities of items. INIT checks the current inventory. While
 * the tracker event is subscribed, each obtained target item re-checks all targets against
 * PlayerData. The first full match latches completion and fires OnRequirementComplete. The getters
 * report held and target counts.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;

[Serializable]
public class QuestCollectRequirement : QuestRequirement
{
    public List<QuestCollectItems_List> TARGET_COLLECT_ITEM;

    public override void INIT(ChemistQuestEnum.ChemistQuestID _questID)
    {
        base.INIT(_questID);

        //Check If Any Item have been collected
        foreach (QuestCollectItems_List _target in TARGET_COLLECT_ITEM)
        {
            // GET_EMPTY_DATA marks an item that is not held, so only items actually in stock start
            // a check.
            if(PlayerData.GetItemDataFromInventory(_target.GetItem) != ItemDataManager.GET_EMPTY_DATA)
            {
                if(PlayerData.GetItemDataFromInventory(_target.GetItem).itemQty > 0)
                {
                    // The check ignores the item it is given and tests every target. Once one call
                    // completes the requirement, later calls return at once.
                    this.CheckRequirementFulfilled(_target.GetItem);
                }
            }
        }
    }

    public override void UpdateQuest(ItemEnum.ItemID item)
    {
        this.CheckRequirementFulfilled(item);
        base.UpdateQuest();
    }

    public override void CloneData(QuestCollectRequirement _target)
    {
        _target.questRequirementComplete = this.questRequirementComplete;
        _target.questRequirementType = this.questRequirementType;
        foreach(QuestCollectItems_List _req in TARGET_COLLECT_ITEM)
        {
            // Appends fresh entries to the target's list, which must already exist; entries
            // already in it are kept.
            _target.TARGET_COLLECT_ITEM.Add(new QuestCollectItems_List(_req.item, _req.count));
        }
    }

    private void CheckRequirementFulfilled(ItemEnum.ItemID item)
    {
        // Completion is latched: once it is true, no re-check runs and the event is not fired
        // again from here.
        if (this.questRequirementComplete) { return; }

        ItemData _itemData = null;
        bool isFulfilled = true;
        //Check If Requirement is Fulfilled
        foreach (QuestCollectItems_List _req in this.TARGET_COLLECT_ITEM)
        {
            _itemData = PlayerData.GetItemDataFromInventory(_req.GetItem);
            // Fails when the required count exceeds the held quantity, e.g. needing 3 while
            // holding 2. The lookup takes the first entry for the item, so duplicate entries share
            // its count.
            if(TARGET_COLLECT_ITEM.Find(x => x.item == _req.item).count > _itemData.itemQty || _itemData == ItemDataManager.GET_EMPTY_DATA)
            {
                isFulfilled = false;
                break;
            }
        }

        this.questRequirementComplete = isFulfilled;
        if (this.questRequirementComplete)
        {
            //Quest Requirement Complete
            OnRequirementComplete?.Invoke();
        }
    }

    public override void CheatFinishQuest()
    {
        // Forces completion and fires the event even if the requirement was already complete.
        this.questRequirementComplete = true;

        if (this.questRequirementComplete)
        {
            //Quest Requirement Complete
            OnRequirementComplete?.Invoke();
        }
    }

    public override void SetQuestTrackerEvent()
    {
        // Subscribes to a static event, which keeps this instance referenced until
        // RemoveQuestTrackerEvent runs; each extra call adds another handler.
        BattleManager.EventItemObtained += EventItemObtain;
    }

    public override void RemoveQuestTrackerEvent()
    {
        BattleManager.EventItemObtained -= EventItemObtain;
    }

    private void EventItemObtain(ItemData item)
    {

        if (TARGET_COLLECT_ITEM != null && TARGET_COLLECT_ITEM.Find(x => x.GetItem == item.itemID) != null)
        {
            this.UpdateQuest(item.itemID);
        }
    }

    public QuestCollectItems_List GetQuestRequirementByID(ItemEnum.ItemID _itemID)
    {
        return TARGET_COLLECT_ITEM.Find(_req => _req.GetItem == _itemID);
    }

    public int GetCurrentItemCollect(ItemEnum.ItemID item)
    {
        // Returns -1 when the item isn't a target and 0 when it isn't held. Otherwise it returns
        // the full held quantity, which may exceed the target.
        if(TARGET_COLLECT_ITEM.Find(x => x.GetItem == item) != null)
        {
            ItemData _itemData = PlayerData.GetItemDataFromInventory(item);
            if(_itemData == ItemDataManager.GET_EMPTY_DATA) { return 0; }
            
            return _itemData.itemQty;
        }

        return -1;
    }

    public int GetTargetItemCollect(ItemEnum.ItemID item)
    {
        if (TARGET_COLLECT_ITEM.Find(x => x.GetItem == item) != null)
        {
            return TARGET_COLLECT_ITEM.Find(x => x.GetItem == item).count;
        }

        return -1;
    }

    public int GetLongestItemRequirementName
    {
        get
        {
             ItemData _TEMP = null;
            ItemEnum.ItemID _itemID = ItemEnum.ItemID.EMPTY;
            int longest = 0;

            for (int i = 0; i < this.TARGET_COLLECT_ITEM.Count; i++)
            {
                _itemID = TARGET_COLLECT_ITEM[i].GetItem;
                // Measures a copy's itemNameWithColor, so the length counts every character of
                // that string; an empty target list gives 0.
                _TEMP = new ItemData();
                _TEMP.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(_itemID));
                if (_TEMP.itemNameWithColor.Length > longest)
                {
                    longest = _TEMP.itemNameWithColor.Length;
                }
            }

            return longest;
        }
    }
}
