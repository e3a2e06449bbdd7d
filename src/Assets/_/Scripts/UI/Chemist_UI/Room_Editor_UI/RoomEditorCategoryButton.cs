/*
 * Category button that labels itself from a localization key built from its room object type, and
 * slides 5 units right while the cursor is on it.
 */
using TMPro;
using UnityEngine;

public class RoomEditorCategoryButton : ChemistCustomButton
{
    [SerializeField] private TextMeshProUGUI buttonTxt;
    [SerializeField] private GameObject newNotification;

    private const float BUTTON_ACTIVE_OFFSET = 5f;    
    private Vector3 defaultPosition;
    private Vector3 activePosition;
    private RoomObjectEnum.RoomObjectType roomObjectType;

    /// <summary>
    /// Must run after the button is placed and before any cursor event. Until then both positions
    /// are zero vectors, and hovering would move the button to its parent's origin.
    /// </summary>
    public void AssignButtonListPosition()
    {
        defaultPosition = transform.localPosition;
        activePosition = transform.localPosition;
        activePosition.x += BUTTON_ACTIVE_OFFSET;
    }

    public void Set(RoomObjectEnum.RoomObjectType _type)
    {
        roomObjectType = _type;
        buttonTxt.text = FungsiJagat.GetLocalizeText("UI/UI_CARPENTER_CATEGORY_" + _type.ToString());
    }

    public override void OnCursorIn(bool withSFX = true)
    {
        base.OnCursorIn(withSFX);
        transform.localPosition = activePosition;
    }
    
    public override void OnCursorLeave()
    {
        base.OnCursorLeave();
        transform.localPosition = defaultPosition;
    }
    
    #region GETTER
    
    public RoomObjectEnum.RoomObjectType GetRoomObjectType => roomObjectType;

    #endregion
}
