/*
 * Fills the inventory grid with only those player items whose material type equals the serialized
 * testType, in row order, leaving any remaining slots empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConsumeableLayout : InventoryLayout {
    [SerializeField]
    private ItemEnum.MaterialType testType = ItemEnum.MaterialType.WOOD;

    private List<ItemData> consumeableList;

    public override void RefreshLayout() {
        List<ItemData> _dataList = PlayerData.GetInventoryData;

        consumeableList = _dataList.FindAll((ItemData _itemData) => { 
            return _itemData.materialType == testType;
        });

        int _convertedListID = 0;

        for (int r = 0; r < row; r++) {
            for (int c = 0; c < col; c++) {
                // Indexed [column, row]: with 4 columns and 5 matches, row 0 holds items 0–3 and
                // row 1 starts with item 4.
                InventorySlot _button = (InventorySlot)chemistButtonAr[c, r];

                // Each slot is first reset to a fresh copy of the empty item, so it keeps no data
                // from the last refresh; matches beyond row*col are not shown.
                ItemData empty = new ItemData();
                empty.CloneItem(ItemDataManager.GET_EMPTY_DATA);
                _button.SetInventorySlot(empty);

                if (_convertedListID < consumeableList.Count) {
                    _button.SetInventorySlot(consumeableList[_convertedListID]);
                    _convertedListID++;
                }

                _button.RefreshButton();
            }
        }
    }
}
