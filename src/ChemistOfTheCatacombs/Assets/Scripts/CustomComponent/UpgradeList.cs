/*
 * Shows one purchasable upgrade row: its name, detail text, icon and gold, wood and stone costs,
 * with a note when a related NPC is sick and a purchased banner when it is already bought. Set
 * fills everything from an UpgradeData and decides selectable. The stored costs then back
 * CheckAffordable and the GetGold, GetWood and GetStone accessors used at purchase time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeList : ChemistCustomButton
{
    [SerializeField] protected TextMeshProUGUI upgradeNameTxt = default;
    [SerializeField] protected TextMeshProUGUI upgradeInfoTxt = default;

    [SerializeField] private TextMeshProUGUI goldTxt = default;
    [SerializeField] private TextMeshProUGUI woodTxt = default;
    [SerializeField] private TextMeshProUGUI stoneTxt = default;

    /// <summary>
    /// Costs of the current upgrade, cached by SetPrice.
    /// </summary>
    private int gold;
    private int wood;
    private int stone;

    private UpgradeData upgradeData;
    public UpgradeData GetUpgradeData { get { return upgradeData; } }

    [SerializeField] protected GameObject upgradePurchasedInfo = default;

    [SerializeField] private Transform upgradeIconParent = default;
    private List<GameObject> upgradeIconList;

    [SerializeField] protected GameObject unavailableInfoObject = default;
    [SerializeField] protected TextMeshProUGUI unavailableTxt = default;

    [SerializeField] protected ShopEnum.ShopID shopID = default;

    /// <summary>
    /// Cleared only when the upgrade is already bought; a sick related NPC shows a note but leaves
    /// this true.
    /// </summary>
    public bool selectable = default;

    protected override void InitChemistButton()
    {
        // Caches every child of upgradeIconParent; this must run before SetIcon, which iterates
        // the cached list.
        upgradeIconList = new List<GameObject>();
        for (int i = 0; i < upgradeIconParent.childCount; i++)
        {
            GameObject childObj = upgradeIconParent.GetChild(i).gameObject;
            upgradeIconList.Add(childObj);
        }
    }

    public virtual void Set(UpgradeData _upgradeData)
    {
        selectable = true;

        // The enum name drives both the icon lookup and the localisation keys.
        string upgradeCodeName = _upgradeData.upgradeID.ToString();
        upgradeData = _upgradeData;

        upgradeInfoTxt.text = "";

        SetPrice(_upgradeData.upgradeGold, _upgradeData.upgradeWood, _upgradeData.upgradeStone);
        SetIcon(upgradeCodeName);

        string upgradeNameCaption = "";

        // IDs containing HP_ share one health caption and IDs containing STAMINA_ share one
        // stamina caption, with HP_ checked first; any other ID uses its own key, such as
        // Upgrade/<ID>_NAME.
        if (upgradeCodeName.Contains("HP_"))
        {
            upgradeNameCaption = "Upgrade/STATUS_HEALTH_UP_NAME";
        }
        else if (upgradeCodeName.Contains("STAMINA_"))
        {
            upgradeNameCaption = "Upgrade/STATUS_STAMINA_UP_NAME";
        }
        else
        {
            upgradeNameCaption = "Upgrade/" + _upgradeData.upgradeID.ToString() + "_NAME";

        }
        upgradeNameTxt.text = FungsiJagat.GetLocalizeText(upgradeNameCaption);

        string upgradeDetailCaption = "";

        if (upgradeCodeName.Contains("HP_"))
        {
            upgradeDetailCaption = "Upgrade/STATUS_HEALTH_UP_DETAIL";
        }

        else if (upgradeCodeName.Contains("STAMINA_"))
        {
            upgradeDetailCaption = "Upgrade/STATUS_STAMINA_UP_DETAIL";
        }

        else
        {
            upgradeDetailCaption = "Upgrade/" + _upgradeData.upgradeID.ToString() + "_DETAIL";
        }


        upgradeInfoTxt.text = FungsiJagat.GetLocalizeText(upgradeDetailCaption);

        CheckRelatedNpc();

        upgradePurchasedInfo.SetActive(false);

        // Checked last, so an owned upgrade overrides the selectable flag set above.
        if (ChemistUpgradeManager.GET_UPGRADE_STATE(_upgradeData.upgradeID))
        {
            selectable = false;
            upgradePurchasedInfo.SetActive(true);
        }
    }

    protected void SetIcon(string _iconName)
    {
        // Only children whose GameObject name equals the enum name are shown; if none matches, all
        // icons are hidden.
        for (int i = 0; i < upgradeIconList.Count; i++)
        {
            if (upgradeIconList[i].name == _iconName)
            {
                upgradeIconList[i].SetActive(true);
            }
            else
            {
                upgradeIconList[i].SetActive(false);
            }
        }
    }

    protected void SetPrice(int _gold, int _wood, int _stone)
    {
        int currentGold = PlayerData.GetGold;
        int currentWood = PlayerData.GetWood;
        int currentStone = PlayerData.GetStone;

        // Colours use the player's resources at call time and are not refreshed; e.g. 100 gold
        // against a cost of 120 shows red.
        if (currentGold < _gold)
        {
            goldTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        else
        {
            goldTxt.color = StaticParameter.DEFAULT_COLOR;
        }

        if (currentWood < _wood)
        {
            woodTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        else
        {
            woodTxt.color = StaticParameter.DEFAULT_COLOR;
        }

        if (currentStone < _stone)
        {
            stoneTxt.color = StaticParameter.RED_TEXT_COLOR;
        }
        else
        {
            stoneTxt.color = StaticParameter.DEFAULT_COLOR;
        }

        goldTxt.text = _gold.ToString();
        woodTxt.text = _wood.ToString();
        stoneTxt.text = _stone.ToString();

        gold = _gold;
        wood = _wood;
        stone = _stone;
    }

    protected virtual void GetUpgradeLevel(UpgradeEnum.UpgradeID _upgradeID, int _level)
    {
        // The base version only writes a debug log.
        FungsiPembantu.DEBUG_LOG("this is overriden");
    }

    private void CheckRelatedNpc()
    {
        bool isSick = false;

        NPCDatas relatedNpc = new NPCDatas();

        // NONE means no related NPC, so isSick stays false and the note is hidden.
        if (upgradeData.relatedNpcID != NPCEnum.NpcID.NONE)
        {
            relatedNpc = NPCManager.GET_NPC_DATA(upgradeData.relatedNpcID);

            if (relatedNpc != null)
            {
                isSick = relatedNpc.GetHealthData.isSick;
            }
        }

        if (isSick)
        {
            string cap = "";

            cap = FungsiJagat.GetLocalizeText("UI/UI_NPC_SICK_INFO");

            // The localised caption receives the NPC's coloured name as its first format argument.
            unavailableTxt.text = string.Format(cap, relatedNpc.GetNPCNameWithColor);
        }

        unavailableInfoObject.SetActive(isSick);
    }

    public bool CheckAffordable
    {
        get
        {
            // Reads live resources, so the result can differ from the price colours set earlier;
            // every cost must be met, e.g. 120 gold, 5 wood and 0 stone against costs of 120, 6
            // and 0 fails on wood.
            int currentGold = PlayerData.GetGold;
            int currentWood = PlayerData.GetWood;
            int currentStone = PlayerData.GetStone;

            return currentGold >= gold && currentWood >= wood && currentStone >= stone;
        }
    }

    public int GetGold => gold;
    public int GetWood => wood;
    public int GetStone => stone;

    protected string GetMaxLevelText { get { return FungsiJagat.GetLocalizeText("UI/UI_UPGRADE_MAX_LEVEL"); } }
}
