/*
 * Drives a buy-or-sell quantity picker. SetTransactionItem loads an item's icon, name and unit
 * price, and sets the quantity ceiling for the transaction type. SetItemQuantity then steps the
 * quantity with the arrow buttons, clamps it and refreshes the quantity and total texts. The
 * chosen quantity is written into one reused ItemData, which callers read back through
 * GetTransactionData. InitChemistCustomLayout must run before SetTransactionItem, because it
 * creates that ItemData.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransactionLayout : ChemistButtonLayoutData
{
    [SerializeField] private ChemistPageButton rightArrow;
    [SerializeField] private ChemistPageButton leftArrow;
    [SerializeField] private tk2dSprite itemIcon;
    [SerializeField] private TMPro.TextMeshProUGUI itemNameText;
    [SerializeField] private TMPro.TextMeshProUGUI itemQtyText;
    [SerializeField] private TMPro.TextMeshProUGUI itemPriceText;
    [SerializeField] private TMPro.TextMeshProUGUI totalPriceText;

    private enum TransactionType { BUY, SELL }
    [SerializeField] private TransactionType transactionType;

    private int currentItemQuantity;
    private int maxTransactionQty;
    private int itemPrice;
    private int totalPrice;

    private Color defaultColor, redColor;
    private ItemData transactionData;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        defaultColor = StaticParameter.DEFAULT_COLOR;
        redColor = Color.red;
        redColor.a = 1f;

        // Created only when missing, so repeated initialisation keeps the existing object and any
        // reference taken through GetTransactionData.
        if(transactionData == null)
        {
            transactionData = new ItemData();
        }
    }

    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();

        rightArrow.ChemistPageButtonUpdate();
        leftArrow.ChemistPageButtonUpdate();
    }

    /// <summary>
    /// A positive amount presses the right arrow and a negative one the left; zero presses neither
    /// and only reclamps and redraws.
    /// </summary>
    public void SetItemQuantity(int _amount)
    {
        if (_amount > 0)
        { rightArrow.Press(); }
        else if (_amount < 0)
        { leftArrow.Press(); }
        leftArrow.gameObject.SetActive(true);
        rightArrow.gameObject.SetActive(true); 
        currentItemQuantity += _amount;

        // The upper clamp runs after this one, so it has the last word; each arrow is hidden at
        // the bound it can no longer pass.
        if (currentItemQuantity <= 1)
        {
            currentItemQuantity = 1;
            leftArrow.gameObject.SetActive(false);
        }
        if(currentItemQuantity >= maxTransactionQty)
        {
            currentItemQuantity = maxTransactionQty;
            rightArrow.gameObject.SetActive(false);
        }
        totalPrice = currentItemQuantity * itemPrice;

        itemQtyText.text = currentItemQuantity.ToString();

        totalPriceText.text = totalPrice.ToString();

        // validation of limitation (over limitation display in red color)
        if (transactionType == TransactionType.BUY)
        {
            // Example: a unit price of 120 gives 3000 at quantity 25, which stays default, and
            // 3120 at 26, which turns red. Selling never recolours the total here.
            if (totalPrice > 3000)
            {
                totalPriceText.color = redColor;
            }
            else
            { totalPriceText.color = StaticParameter.DEFAULT_COLOR; }
        }

        transactionData.itemQty = currentItemQuantity;
    }

    public void SetTransactionItem(ItemData _itemData)
    {
        totalPriceText.color = StaticParameter.DEFAULT_COLOR;

        itemIcon.SetSprite(_itemData.itemIconName); ;
        itemNameText.text = _itemData.GetLocalizeItemName;

        if (transactionType == TransactionType.BUY)
        {
            itemPrice = _itemData.buyingPrice;

            maxTransactionQty = 99; // default
        }
        else if (transactionType == TransactionType.SELL)
        {
            itemPrice = _itemData.sellingPrice;

            maxTransactionQty = _itemData.itemQty;
        }
        itemPriceText.text = itemPrice.ToString();
        totalPriceText.color = StaticParameter.DEFAULT_COLOR;

        transactionData.CloneItem(_itemData);

        // Starting at 1 and stepping by 0 runs the clamps and text refresh without pressing an
        // arrow.
        currentItemQuantity = 1;
        SetItemQuantity(0);
    }

    public ItemData GetTransactionData { get { return transactionData; } }
}
