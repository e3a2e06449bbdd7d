/*
 * Recipe list entry that shows a potion icon and a quantity kept between 0 and 99.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PotionRecipeTest2 : ChemistButtonLayoutData
{
    [SerializeField] private PotionRecipeTest ingredientsBox;

    [SerializeField] private tk2dSprite potionIcon;
    [SerializeField] private TextMeshProUGUI potionQtyTxt;

    private int potionQty;

    #region Setter
    /// <summary>
    /// The sprite is named after the enum value, and the quantity restarts at 0.
    /// </summary>
    public void Set(PotionEnum.PotionID _potionID)
    {
        potionIcon.SetSprite(_potionID.ToString());
        potionQty = 0;
        potionQtyTxt.text = "0";
    }

    /// <summary>
    /// Adds the signed delta, then clamps. 95 plus 10 shows 99, and 2 minus 5 shows 0.
    /// </summary>
    public void SetQty(int _x)
    {
        potionQty += _x;

        if (potionQty < 0)
        {
            potionQty = 0;
        }
        if (potionQty > 99)
        {
            potionQty = 99;
        }

        potionQtyTxt.text = potionQty.ToString();

    }
    #endregion
}
