/*
 * Shows the potion that cures a symptom: its icon, its name and the stock as "(qty/1)". When the
 * player has none, the stock is shown as (0/1), the icon is greyed and the text is red.
 * PlayAnimation flashes brightFX in and then out, 0.15 s each way, and reveals the name and icon
 * at the peak.
 */
using tk2dUI;
using UnityEngine;
using TMPro;

public class SymptomPotionInfo : MonoBehaviour {
    [SerializeField] private tk2dSlicedSprite brightFX;
    [SerializeField] private tk2dSlicedSprite bg;
    [SerializeField] private tk2dSprite potionIcon;
    [SerializeField] private TextMeshProUGUI potionNameTxt;
    [SerializeField] private TextMeshProUGUI potionQtyTxt;

    public void Set(PotionEnum.PotionID _potionID) {
        PotionSO _potion = PotionDataManager.GET_POTION_DATA(_potionID);

        // An unknown potion returns before anything is set, so the panel keeps its old contents
        // and is not activated.
        if (_potion == null) {
            return;
        }
        
        // The sprite name is the enum member's name.
        potionIcon.SetSprite(_potionID.ToString());
        potionNameTxt.text = _potion.GetPotionName;

        // The potion is mapped to an inventory item by name, so each PotionID used here needs an
        // ItemID member with the same name, or Enum.Parse throws.
        ItemData _item = PlayerData.GetItemDataFromInventory((ItemEnum.ItemID)(System.Enum.Parse(typeof(ItemEnum.ItemID), _potionID.ToString())));

        // EMPTY marks a potion the player does not hold. A stock of 3 shows "(3/1)".
        if (_item.itemID != ItemEnum.ItemID.EMPTY) {
            potionQtyTxt.text = string.Format("({0}/{1})", _item.itemQty.ToString(), "1");
            
            potionIcon.color = StaticParameter.DEFAULT_COLOR;
            potionNameTxt.color = StaticParameter.DEFAULT_COLOR;
            potionQtyTxt.color = StaticParameter.DEFAULT_COLOR;
        }
        else {
            potionQtyTxt.text = "(0/1)";
            
            potionIcon.color = StaticParameter.DISABLE_UI_COLOR;
            potionNameTxt.color = StaticParameter.RED_TEXT_COLOR;
            potionQtyTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        
        gameObject.SetActive(true);
    }

    public void PlayAnimation() {
        gameObject.SetActive(true);
        
        Color _c = brightFX.color;
        _c.a = 0;
        brightFX.color = _c;
        
        potionNameTxt.gameObject.SetActive(false);
        potionIcon.gameObject.SetActive(false);
        
        // All three local functions share the captured colour _c, so the fade-out continues from
        // the fade-in's RGB.
        LeanTween.value(0, 1, 0.15f).setOnUpdate(OnAlpha1).setOnComplete(OnComplete);

        void OnAlpha1(float _a) {
            _c.a = _a;
            brightFX.color = _c;
        }

        void OnComplete() {
            potionNameTxt.gameObject.SetActive(true);
            potionIcon.gameObject.SetActive(true);
            
            LeanTween.value(1, 0, 0.15f).setOnUpdate(OnAlpha2);     
        }

        void OnAlpha2(float _a) {
            _c.a = _a;
            brightFX.color = _c;
        }
    }
}
