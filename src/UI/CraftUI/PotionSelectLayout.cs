/*
 * Builds the crafting journal's list of potion recipes. SetJournalLayout casts and initialises the
 * two potion info panels, and it must run before either refresh method because both refreshes use
 * those panels and the button grid. RefreshJournalLayout recreates one button per active recipe.
 * Each button is labelled with its item name, or a placeholder while the potion is locked, plus a
 * count of how many more of that potion quests and diseases still ask for. UpdatePotionForQuest
 * repeats the labelling on the existing buttons without recreating them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotionSelectLayout : JournalLayout
{
    private PotionJournalInfo potionInfo_1;
    private PotionJournalInfo potionInfo_2;

    [SerializeField]
    private int defaultRow;

    [SerializeField]
    private List<ControllerEnum.LegendID> keyItemLegendList;

    public override void SetJournalLayout()
    {
        base.SetJournalLayout();

        // Both journal infos are cast to PotionJournalInfo, so anything else assigned there throws
        // an InvalidCastException.
        potionInfo_1 = (PotionJournalInfo)GetJournalInfo;
        potionInfo_2 = (PotionJournalInfo)GetJournalInfo2;



        potionInfo_1.Init();
        potionInfo_2.Init();
    }

    public override void RefreshJournalLayout()
    {
        base.RefreshJournalLayout();
        PotionSO potionData;
        PotionRecipeList button;
        ItemData tmpItemData = new ItemData();
        List<PotionSO> potionList = PotionDataManager.GET_ACTIVE_RECIPE_LIST;

        potionInfo_1.ResetPotionDataList(potionList);
        potionInfo_2.ResetPotionDataList(potionList);

        ClearButtons();
        // The row count is set from the recipe count before CreateButtons, so the grid gets
        // exactly one button per active recipe. An empty recipe list gives zero rows and the loop
        // below does nothing.
        row = potionList.Count;
        CreateButtons();

        List<PotionEnum.PotionID> neededPotList = GetNeededPotionList;
        ItemData inventorydItem;
        int index = 0;
        int potCount = 0;
        int playerItemQty = 0;
        for (int i = 0; i < row; i++)
        {
            // Only column 0 is used. Because index and i advance together, button i always shows
            // potionList[i].
            button = (PotionRecipeList)GetButtonByPosition(0, i);

            potionData = potionList[index];
            // One ItemData instance is reused for every row, and CloneItem overwrites it with the
            // current potion's item data.
            tmpItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(potionData.GetItemID));

            if (PotionDataManager.GET_POTION_LOCK_STATE(potionData.GetPotionID))
            {
                button.buttonTxt.text = "???????";
            }
            else
            {
                button.buttonTxt.text = tmpItemData.GetLocalizeItemName;
            }

            // FindAll keeps every occurrence of this potion's ID. A potion asked for by two quests
            // and one disease therefore gives a count of 3.
            List<PotionEnum.PotionID> neededPotListCheck = neededPotList.FindAll(_id => _id == potionData.GetPotionID);
            inventorydItem = PlayerData.GetItemDataFromInventory(potionData.GetItemID);

            playerItemQty = 0;
            if (inventorydItem.itemID != ItemEnum.ItemID.EMPTY) 
            {
                playerItemQty = inventorydItem.itemQty;
            }

            // The result is not clamped. With 3 needed and 5 already in the inventory, potCount is
            // -2 and is passed on as is.
            potCount = neededPotListCheck.Count - playerItemQty;

            // Key-item potions always show 1, whatever is needed or held.
            if (potionData.isKeyItem)
            {
                potCount = 1;
            }

            button.SetExtraInfo(potCount);
            // listID records the potion's index in the active recipe list so the button can be
            // mapped back to its recipe.
            button.listID = index;
            button.AssignButtonListPosition();
            index++;
        }
    }

    /// <summary>
    /// Relabels the buttons made by the last RefreshJournalLayout. It reuses that call's row count,
    /// so the active recipe list must still hold at least row entries. The per-row steps match the
    /// refresh loop.
    /// </summary>
    public void UpdatePotionForQuest()
    {
        List<PotionEnum.PotionID> neededPotList = GetNeededPotionList;
        List<PotionSO> potionList = PotionDataManager.GET_ACTIVE_RECIPE_LIST;

        PotionRecipeList button;
        PotionSO potionData;
        ItemData tmpItemData = new ItemData();

        ItemData inventorydItem;
        int index = 0;
        int potCount = 0;
        int playerItemQty = 0;
        for (int i = 0; i < row; i++)
        {
            button = (PotionRecipeList)GetButtonByPosition(0, i);

            potionData = potionList[index];
            tmpItemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(potionData.GetItemID));

            if (PotionDataManager.GET_POTION_LOCK_STATE(potionData.GetPotionID))
            {
                button.buttonTxt.text = "???????";
            }
            else
            {
                button.buttonTxt.text = tmpItemData.GetLocalizeItemName;
            }

            List<PotionEnum.PotionID> neededPotListCheck = neededPotList.FindAll(_id => _id == potionData.GetPotionID);
            inventorydItem = PlayerData.GetItemDataFromInventory(potionData.GetItemID);

            playerItemQty = 0;
            if (inventorydItem.itemID != ItemEnum.ItemID.EMPTY)
            {
                playerItemQty = inventorydItem.itemQty;
            }

            potCount = neededPotListCheck.Count - playerItemQty;

            if (potionData.isKeyItem)
            {
                potCount = 1;
            }

            button.SetExtraInfo(potCount);
            button.listID = index;
            button.AssignButtonListPosition();
            index++;
        }
    }

    public List<PotionEnum.PotionID> GetNeededPotionList
    {
        get
        {
            // A fresh list is built on every read. Quest IDs come first, then disease IDs, and
            // duplicates are kept so each request counts separately.
            List<PotionEnum.PotionID> neededPotionList = new List<PotionEnum.PotionID>();
            List<PotionEnum.PotionID> questPotList = QuestDataManager.GET_QUEST_POTION_LIST;
            List<PotionEnum.PotionID> diseasePotList = DiseaseDataManager.GET_NEEDED_POTION_LIST;



            foreach (PotionEnum.PotionID id in questPotList)
            {
                neededPotionList.Add(id);
            }

            foreach (PotionEnum.PotionID id in diseasePotList)
            {
                neededPotionList.Add(id);
            }

            return neededPotionList;
        }
    }

    /// <summary>
    /// This property is write-only. True shows the key-item legend entries on the chemist legend,
    /// and false restores the layout's normal legend through SetLegend.
    /// </summary>
    public bool isKeyItem 
    { 
        set 
        {
            if(value)
            {
                UIManager.CHEMIST_LEGEND.Set(keyItemLegendList);
            }
            else
            {
                SetLegend();
            }
        } 
    }
}
