/*
 * Carpenter shop row that shows either an upgrade or a piece of furniture. The upgrade Set builds
 * on the base row, adds the carpenter lock check and hides the furniture sprite, while the
 * furniture Set fills price, icons, name and detail from the RoomObjectSO for the ID. isUpgrade
 * and GetItemID report which kind of data the row last received.
 */
using UnityEngine;
using TMPro;
public class CarpenterList : UpgradeList
{
    [SerializeField]
    private GameObject maxLevelInfo;
    [SerializeField]
    private TextMeshProUGUI maxLevelTxt;
    /// <summary>
    /// Serialized default that each Set call overwrites; CarpenterLayout reads it through isUpgrade
    /// to find the upgrade rows.
    /// </summary>
    [SerializeField]
    private bool _isUpgrade;

    private ItemEnum.ItemID itemID;
    [SerializeField]
    private SpriteRenderer furnitureIcon;

    public override void Set(UpgradeData _upgradeData) {
        base.Set(_upgradeData);
        furnitureIcon.gameObject.SetActive(false);
        int currentCarpenterLevel = ChemistUpgradeManager.GET_CARPENTER_LEVEL;
        UpgradeEnum.UpgradeID upgradeID = _upgradeData.upgradeID;
        bool isMaxLevelUpgrade = CheckMaxLevel(upgradeID);

        maxLevelInfo.SetActive(isMaxLevelUpgrade);
        if (isMaxLevelUpgrade)
        {
            // Below carpenter level 3 the lock reads as needing a carpenter upgrade; otherwise it
            // shows as the maximum level.
            if (currentCarpenterLevel < 3)
            {
                maxLevelTxt.text = GetCarpenterUpgradeText;
            }
            else
            {
                maxLevelTxt.text = GetMaxLevelText;
            }
            selectable = false;
        }
        // Upgrade rows carry no item, so GetItemID returns EMPTY for them.
        itemID = ItemEnum.ItemID.EMPTY;
        _isUpgrade = true;
    }

    public void Set(ChemistFurnitureEnum.RoomObjectID _roomObjectID)
    {
        RoomObjectSO roomObjectSO = RoomEditorManager.GET_ROOM_OBJECT_BY_ID(_roomObjectID);

        SetPrice(roomObjectSO.gold, roomObjectSO.wood, roomObjectSO.stone);
        SetIcon(roomObjectSO.roomObjectID);
        SetFurnitureIcon(roomObjectSO.GetRoomObjectSprite(GlobalEnum.Direction.None));

        // Purchased and unavailable markers are hidden on furniture rows.
        upgradePurchasedInfo.SetActive(false);
        unavailableInfoObject.SetActive(false);

        itemID = roomObjectSO.GetItemID;
        upgradeNameTxt.text = roomObjectSO.GetRoomObjectName;
        upgradeInfoTxt.text = roomObjectSO.GetRoomObjectDetail;

        _isUpgrade = false;
    }

    private void SetFurnitureIcon(Sprite _sprite) {
        furnitureIcon.sprite = _sprite;

        // Moves the sprite down by half its rendered height, so a sprite 2 units tall sits at y =
        // -1, with z fixed at -5.
        float potionYPos = -furnitureIcon.bounds.size.y / 2.0f;
        furnitureIcon.transform.localPosition = new Vector3(0, potionYPos, -5);

        furnitureIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns true when the upgrade is locked, and unlisted IDs never lock. Second tiers need
    /// carpenter level 1, while POTION_HOUSE_03, CLINIC_03 and POST_DROP_03/04 need level 2 and
    /// also lock once the house level is 3, the clinic level 4 or the post drop level 5.
    /// </summary>
    private bool CheckMaxLevel(UpgradeEnum.UpgradeID _upgradeID)
    {
        bool result = false;
        int currentCarpenterLevel = ChemistUpgradeManager.GET_CARPENTER_LEVEL;

        switch (_upgradeID)
        { // Carpenter level progression
            case UpgradeEnum.UpgradeID.CLINIC_02:
            case UpgradeEnum.UpgradeID.POST_DROP_02:
            case UpgradeEnum.UpgradeID.POTION_HOUSE_02:
                if (currentCarpenterLevel < 1) {
                    result = true;
                }
                break;
            case UpgradeEnum.UpgradeID.POTION_HOUSE_03:
                if (currentCarpenterLevel < 2) {
                    result = true;
                }
                else if (ChemistUpgradeManager.GET_HOUSE_LEVEL == 3) {
                    result = true;
                }
                break;
            case UpgradeEnum.UpgradeID.CLINIC_03:
                if (currentCarpenterLevel < 2) {
                    result = true;
                }
                else if(ChemistUpgradeManager.GET_CLINIC_LEVEL == 4) {
                    result = true;
                }
                break;
            case UpgradeEnum.UpgradeID.POST_DROP_03:
            case UpgradeEnum.UpgradeID.POST_DROP_04:
                if (currentCarpenterLevel < 2) {
                    result = true;
                }
                else if (ChemistUpgradeManager.GET_POST_DROP_LEVEL == 5) {
                    result = true;
                }
                break;
            
        }

        return result;
    }

    private string GetCarpenterUpgradeText
    {
        get
        {
            return FungsiJagat.GetLocalizeText("UI/UI_CARPENTER_UPGRADE_REQUIRE");
        }
    }

    public bool isUpgrade {
        get {
            return _isUpgrade;
        }
    }

    public ItemEnum.ItemID GetItemID {
        get {
            return itemID;
        }
    }
}
