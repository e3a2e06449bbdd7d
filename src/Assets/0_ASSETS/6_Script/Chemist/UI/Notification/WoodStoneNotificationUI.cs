/*
 * Animates a small gain icon for wood and stone pieces. Call activates the object, resets it to
 * startPosition, picks the icon for the item ID, tweens it up to endPositionY over 0.3 seconds,
 * and schedules Hide after 0.8 seconds. Hide snaps the object back to the start and deactivates
 * it. isActive is true from Call until Hide runs.
 */
using UnityEngine;

public class WoodStoneNotificationUI : MonoBehaviour
{
    #region VAR
    [SerializeField] private tk2dSprite iconSprite;
    /// <summary>
    /// Set in the inspector. Both Call and Hide reset to this position, so each pop starts from the
    /// same place.
    /// </summary>
    [SerializeField] private Vector3 startPosition;
    [SerializeField] private float endPositionY;

    public bool isActive;
    #endregion
    #region CONSTANT VAR
    private const string WOOD_INCREASE_ICON_A = "UI_ICON_WOOD_INCREASE_A";
    private const string WOOD_INCREASE_ICON_B = "UI_ICON_WOOD_INCREASE_B";
    private const string WOOD_INCREASE_ICON_C = "UI_ICON_WOOD_INCREASE_C";
    private const string WOOD_INCREASE_ICON_D = "UI_ICON_WOOD_INCREASE_D";

    private const string STONE_INCREASE_ICON_A = "UI_ICON_ROCK_INCREASE_A";
    private const string STONE_INCREASE_ICON_B = "UI_ICON_ROCK_INCREASE_B";
    private const string STONE_INCREASE_ICON_C = "UI_ICON_ROCK_INCREASE_C";
    private const string STONE_INCREASE_ICON_D = "UI_ICON_ROCK_INCREASE_D";
    #endregion

    #region FUNC
    public void Call(ItemEnum.ItemID _itemID)
    {
        Debug.Log("WOOD / STONE RESOURCES ID : " + _itemID);

        gameObject.SetActive(true);

        // Resetting before the tween makes a repeated Call start its rise from the bottom rather
        // than from wherever the last one stopped.
        transform.localPosition = startPosition;
        isActive = true;
        iconSprite.SetSprite(GetIconByItemID(_itemID));

        LeanTween.delayedCall(0.8f, Hide);
        // Only y is tweened; x and z keep startPosition's values.
        LeanTween.moveLocalY(gameObject, endPositionY, 0.3f);
    }

    public void Hide()
    {
        transform.localPosition = startPosition;
        gameObject.SetActive(false);
        isActive = false;
    }

    /// <summary>
    /// Maps each of the four stone and four wood piece IDs to its own icon. Any other ID keeps the
    /// initial value, so a non-currency item shows the first wood icon.
    /// </summary>
    private string GetIconByItemID(ItemEnum.ItemID _itemID)
    {
        string result = WOOD_INCREASE_ICON_A;
        switch (_itemID)
        {
            //STONE
            case ItemEnum.ItemID.CURRENCY_STONE_PIECE_A:
                result = STONE_INCREASE_ICON_A;
                break;
            case ItemEnum.ItemID.CURRENCY_STONE_PIECE_B:
                result = STONE_INCREASE_ICON_B;
                break;
            case ItemEnum.ItemID.CURRENCY_STONE_PIECE_C:
                result = STONE_INCREASE_ICON_C;
                break;
            case ItemEnum.ItemID.CURRENCY_STONE_PIECE_D:
                result = STONE_INCREASE_ICON_D;
                break;
            //WOOD
            case ItemEnum.ItemID.CURRENCY_WOOD_PIECE_A:
                result = WOOD_INCREASE_ICON_A;
                break;
            case ItemEnum.ItemID.CURRENCY_WOOD_PIECE_B:
                result = WOOD_INCREASE_ICON_B;
                break;
            case ItemEnum.ItemID.CURRENCY_WOOD_PIECE_C:
                result = WOOD_INCREASE_ICON_C;
                break;
            case ItemEnum.ItemID.CURRENCY_WOOD_PIECE_D:
                result = WOOD_INCREASE_ICON_D;
                break;
        }
        return result;
    }
    #endregion
}
