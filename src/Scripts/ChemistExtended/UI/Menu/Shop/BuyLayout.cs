/*
 * Quantity picker for buying an item: both page arrows are updated along with the layout, and
 * SetItemQuantity presses the arrow that matches the sign of the step before changing the count.
 */
using UnityEngine;
using TMPro;
using GlobalEnum;
public class BuyLayout : ChemistButtonLayoutData
{
    [SerializeField]
    private ChemistPageButton rightArrow;
    [SerializeField]
    private ChemistPageButton leftArrow;
    [SerializeField]
    private TextMeshProUGUI itemNameText;
    [SerializeField]
    private TextMeshProUGUI itemQtyText;
    [SerializeField]
    private TextMeshProUGUI totalPriceText;

    private int currentItemQuantity;
    public override void ChemistLayoutUpdate()
    {
        base.ChemistLayoutUpdate();
        rightArrow.ChemistPageButtonUpdate();
        leftArrow.ChemistPageButtonUpdate();
    }

    public void SetItemQuantity(int _amount) {
        if (_amount > 0)
        {
            rightArrow.Press();
        }
        else if (_amount < 0) {
            leftArrow.Press();
        }

        currentItemQuantity += _amount;

        // The count has no upper bound but is clamped at 0: a count of 1 with a step of -3 gives
        // -2, which is stored as 0.
        if (currentItemQuantity < 0) {
            currentItemQuantity = 0;
        }

        itemQtyText.text = currentItemQuantity.ToString();
    }
}
