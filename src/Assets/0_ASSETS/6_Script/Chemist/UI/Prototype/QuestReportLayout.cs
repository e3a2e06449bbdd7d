/*
 * Report screen for delivery quests from one NPC. InitQuestDataList stores the quests and the NPC
 * and sets up a page counter. Each page shows the current quest's delivery items, with the
 * player's count against each target. Refresh records in requestFulfill whether every target is
 * met and keeps the requested items in GetRequestItem, with quantities set to the targets.
 * ChemistLayoutUpdate passes the per-frame update to the counter.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class QuestReportLayout : ChemistButtonLayoutData
{
    [SerializeField] private List<ItemRequestInfo> itemRequestList;
   [SerializeField] private TextMeshProUGUI questTitleTxt;
   [SerializeField] private GameObject containerSprite;
   [SerializeField] private PageCounter questCounter;
   private List<QuestData> questDataList;
   private List<ItemData> requestItemList = new List<ItemData>();
   private QuestData selectedQuestData;
   private NPCEnum.NpcID npcID;
   private bool gotItem = false;

   public override void ChemistLayoutUpdate()
   {
        base.ChemistLayoutUpdate();
        questCounter.PageCounterUpdate();
   }
   public void InitQuestDataList(List<QuestData> _questDataList, NPCEnum.NpcID _npcID)
   {
        questDataList = _questDataList;
        npcID = _npcID;
        questCounter.Init(questDataList.Count);
        questCounter.gameObject.SetActive(questDataList.Count > 1);

        Refresh();
   }

   /// <summary>
   /// _x is a page step, such as +1 or -1, passed to the counter; the page is then redrawn.
   /// </summary>
   public void Set(int _x)
   {
        questCounter.Change(_x);
        Refresh();
   }


   private void Refresh()
   {
        QuestData questData = GetCurrentQuestData;
        // The current quest's requirement must be a QuestDeliveryRequirement with at least one
        // entry for npcID. Only the first entry is read.
        List<QuestDeliveryItem> writer = (questData.GetQuestRequirement as QuestDeliveryRequirement).GetDeliveryList(npcID)[0].deliveryItemList;
        ItemEnum.ItemID itemID;
        int itemTarget = 0;
        int itemCnt = 0;
        ItemData item = null;
        requestItemList.Clear();
        // Starts true, and any item short of its target clears it.
        gotItem = true;

        questTitleTxt.text = questData.GetQuestName;

        ClearItemRequestList();

        for (int i = 0; i < writer.Count; i++)
        {
            itemID = writer[i].GetItemID;
            itemTarget = writer[i].count;
            itemCnt = 0;

            // An EMPTY item ID from the inventory means none is held, so the count stays 0.
            item = PlayerData.GetItemDataFromInventory(itemID);
            if (item.itemID != ItemEnum.ItemID.EMPTY)
                itemCnt = item.itemQty;

            ItemData data = new ItemData();
            data.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(itemID));
            // The copy's quantity is the target, so GetRequestItem lists what the quest asks for,
            // not what the player has.
            data.itemQty = itemTarget;

            // itemRequestList needs at least as many slots as there are delivery items.
            itemRequestList[i].Set(data.itemIconName, data.GetLocalizeItemName, itemCnt, itemTarget);

            if (itemCnt < itemTarget)
                gotItem = false;

            requestItemList.Add(data);

        }

        Vector3 position = containerSprite.transform.localPosition;
        // Shifts the container up as items are added: 1 item gives y = 0, 2 give 17.5, and 3 give
        // 32.5. Any other count keeps the previous y.
        switch (requestItemList.Count)
        {
            case 1:
                position.y = 0;
                break;
            case 2:
                position.y = 17.5f;
                break;
            case 3:
                position.y = 32.5f;
                break;
        }

        containerSprite.transform.localPosition = position;

        UIManager.CHEMIST_LEGEND.Set(legendIDList);
   }


    private void ClearItemRequestList()
    {
        for (int i = 0; i < itemRequestList.Count; i++)
        {
            itemRequestList[i].Hide();
        }
    }

    public bool requestFulfill
    {
        get { return gotItem; }
    }

    public List<ItemData> GetRequestItem
    {
        get { return requestItemList; }
    }

    public QuestData GetCurrentQuestData
    {
        get 
        {
            // Pages are 1-based, so page 1 maps to index 0. A current page of 0 yields null.
            if (questCounter.GetCurrent != 0)
                return questDataList[questCounter.GetCurrent - 1];

            return null;
        }
    }

    public NPCEnum.NpcID GetNpcID
    {
        get { return npcID; }
    }
}
