/*
 * Shows an unlock notification for a recipe or research item. Set picks an icon sprite and a
 * localized message from the item type, moves the panel along z by the given layer, and marks it
 * active. FadeOutNotificationUI overrides the ChemistNotificationUI hook and applies one alpha to
 * the text, icon and background, so the panel fades as a whole. The background is kept at 80% of
 * that alpha.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class GetRecipeNotificationUI : ChemistNotificationUI
{
    #region CONSTANT VARIABLE
    private const string POTION_RECIPE = "ICON_POTION_RECIPE";
    private const string FOOD_RECIPE = "ICON_FOOD_RECIPE";
    private const string RESEARCH = "ICON_FOOD_RECIPE";
    #endregion
    #region VARIABLE
    [SerializeField] private tk2dBaseSprite itemBG;
    [SerializeField] private tk2dBaseSprite itemIcon;

    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private TextMeshProUGUI newText;
    #endregion

    #region FUNCTION REGION
    /// <summary>
    /// Item types other than POTION, CONSUMEABLE and KEY_ITEM leave the icon sprite unchanged, but
    /// they still get the default recipe message.
    /// </summary>
    public void Set(int _layer, ItemEnum.ItemType _type)
    {
        if(_type == ItemEnum.ItemType.POTION)
        {
            itemIcon.SetSprite(POTION_RECIPE);
        }

        if (_type == ItemEnum.ItemType.CONSUMEABLE)
        {
            itemIcon.SetSprite(FOOD_RECIPE);
        }

        if (_type == ItemEnum.ItemType.KEY_ITEM)
        {
            itemIcon.SetSprite(RESEARCH);
        }

        // Only z changes. The layer number becomes the local z depth, so layer 2 puts this panel
        // at z = 2 while x and y stay where they were.
        Vector3 position = transform.localPosition;
        position.z = _layer;
        transform.localPosition = position;

        itemNameText.text = GetNotificationTxt(_type);
        newText.text = FungsiJagat.GetLocalizeText("UI/UI_NOTIFICATION_NEW");

        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color itemNameTextAlpha = itemNameText.color;
        Color itemBGAlpha = itemBG.color;
        Color newTextAlpha = newText.color;

        itemNameTextAlpha.a = _a;
        // The background uses 80% of the shared alpha, so _a = 0.5 gives it 0.4.
        itemBGAlpha.a = _a * 0.8f;
        newTextAlpha.a = _a;


        itemNameText.color = itemNameTextAlpha;
        // The icon takes the whole colour of the item-name text, RGB included, and not just its
        // alpha.
        itemIcon.color = itemNameTextAlpha;
        itemBG.color = itemBGAlpha;
        newText.color = newTextAlpha;
    }

    /// <summary>
    /// Maps the item type to a localization key. Only KEY_ITEM differs, using the research key;
    /// every other type falls back to the recipe key.
    /// </summary>
    private string GetNotificationTxt(ItemEnum.ItemType _type)
    {
        string txt = "UI/UI_NEW_RECIPE_UNLOCK";

        if (_type == ItemEnum.ItemType.POTION)
        {
            txt = "UI/UI_NEW_RECIPE_UNLOCK";
        }
        if (_type == ItemEnum.ItemType.CONSUMEABLE)
        {
            txt = "UI/UI_NEW_RECIPE_UNLOCK";
        }
        if (_type == ItemEnum.ItemType.KEY_ITEM)
        {
            txt = "UI/UI_RESEARCH_UNLOCK";
        }

        return FungsiJagat.GetLocalizeText(txt);
    }
    #endregion
}
