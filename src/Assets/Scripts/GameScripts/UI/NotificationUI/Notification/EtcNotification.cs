/*
 * Notification for one-off events such as unlocks and reputation changes: Set picks a localized
 * message and icon for the given NotificationID and records the layer in z, and the fade hook dims
 * text, icon, background and the "new" label together.
 */
using UnityEngine;

public class EtcNotificationUI : ChemistNotificationUI
{
    [SerializeField] private tk2dBaseSprite bg;
    [SerializeField] private tk2dBaseSprite notificationIcon;
    [SerializeField] private TMPro.TextMeshProUGUI notificationText;
    [SerializeField] private TMPro.TextMeshProUGUI newText;
    /// <summary>
    /// Sprite names passed to SetSprite for each notification kind.
    /// </summary>
    private const string FOOD_RECIPE_UNLOCK = "ICON_FOOD_RECIPE";
    private const string POTION_RECIPE_UNLOCK = "ICON_POTION_RECIPE";
    private const string RESEARCH_UNLOCK = "ICON_RESEARCH";
    private const string REPUTATION_UP = "ICON_THUMB_UP";
    private const string REPUTATION_DOWN = "ICON_THUMB_DOWN";
    private const string FAST_TRAVEL_UNLOCK = "ICON_FAST_TRAVEL";

    public void Set(NotificationEnum.NotificationID _notificationID, int _layer)
    {
        Vector3 temp = transform.localPosition;
        temp.z = _layer;
        transform.localPosition = temp;
        // The "new" label shows for every ID except the two reputation ones.
        newText.gameObject.SetActive(_notificationID != NotificationEnum.NotificationID.REPUTATION_UP &&
            _notificationID != NotificationEnum.NotificationID.REPUTATION_DOWN);

        // An ID outside these six cases leaves the text and icon from this instance's previous
        // use.
        switch (_notificationID)
        {
            case NotificationEnum.NotificationID.FOOD_RECIPE:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_NEW_RECIPE_UNLOCK");
                notificationIcon.SetSprite(FOOD_RECIPE_UNLOCK);
                break;
            case NotificationEnum.NotificationID.POTION_RECIPE:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_NEW_RECIPE_UNLOCK");
                notificationIcon.SetSprite(POTION_RECIPE_UNLOCK);
                break;
            case NotificationEnum.NotificationID.RESEARCH:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_RESEARCH_UNLOCK");
                notificationIcon.SetSprite(RESEARCH_UNLOCK);
                break;
            case NotificationEnum.NotificationID.REPUTATION_UP:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_REPUTATION_UP");
                notificationIcon.SetSprite(REPUTATION_UP);
                break;
            case NotificationEnum.NotificationID.REPUTATION_DOWN:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_REPUTATION_DOWN");
                notificationIcon.SetSprite(REPUTATION_DOWN);
                break;
            case NotificationEnum.NotificationID.FAST_TRAVEL:
                notificationText.text = FungsiJagat.GetLocalizeText("UI/UI_FAST_TRAVEL_UNLOCK");
                notificationIcon.SetSprite(FAST_TRAVEL_UNLOCK);
                break;
        }

        // Marks the instance in use so the manager's pool lookup skips it.
        isActive = true;
    }

    protected override void FadeOutNotificationUI(float _a)
    {
        Color tempTextColor = notificationText.color;
        Color tempBGColor = bg.color;
        Color tempNewColor = newText.color;

        tempTextColor.a = _a;
        // The background stays at 80% of the shared alpha, so a fully shown notification keeps it
        // translucent.
        tempBGColor.a = _a * 0.8f;
        tempNewColor.a = _a;

        notificationText.color = tempTextColor;
        // The icon takes the text's whole colour, so its tint as well as its alpha follow the
        // text.
        notificationIcon.color = tempTextColor;
        bg.color = tempBGColor;
        newText.color = tempNewColor;
    }
}
