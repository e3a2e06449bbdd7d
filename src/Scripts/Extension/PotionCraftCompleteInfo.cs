/*
 * Fills the crafting-result panel. A count of five or more shows the add-to-recipe text in the
 * default color; otherwise a red hint shows how many more are needed. The key-item flag picks
 * which of the two panels is shown.
 */
using TMPro;
using UnityEngine;

public class PotionCraftCompleteInfo : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI addToRecipeTxt;
    [SerializeField] private GameObject normalInfo, keyItemInfo;


    public void Set(int _cnt, bool _isKeyItem = false)
    {
        active = true;

        if (_cnt >= 5)
        {
            addToRecipeTxt.text = FungsiJagat.GetLocalizeText("UI/UI_POTION_CRAFT_ADD_TO_RECIPE");
            addToRecipeTxt.color = StaticParameter.DEFAULT_COLOR;
        }
        else
        {
            addToRecipeTxt.text = GetPotionCraftRequirementText(_cnt);
            addToRecipeTxt.color = StaticParameter.RED_TEXT_COLOR;
        }

        normalInfo.SetActive(!_isKeyItem);
        keyItemInfo.SetActive(_isKeyItem);
    }

    private string GetPotionCraftRequirementText(int _cnt)
    {
        // The localized pattern receives the shortfall, so a count of 3 inserts 2.
        return string.Format(FungsiJagat.GetLocalizeText("UI/UI_POTION_CRAFT_COUNT_HINT"), (5 - _cnt));
    }

    #region Getter
    public bool active
    {
        set
        {
            this.gameObject.SetActive(value);
        }
    }

    public string GetAddToRecipeText
    {
        get
        {
            return FungsiJagat.GetLocalizeText("UI/UI_POTION_CRAFT_ADD_TO_RECIPE");
        }
    }
    #endregion
}
