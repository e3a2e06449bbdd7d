/*
 * Inspector-driven cheat preset: a designer fills in event lists and level dropdowns on the asset,
 * then presses the ActivateCheat button to push that state into the game. The method first
 * completes and then activates the listed events through ChemistEventManager. It then turns each
 * level field into calls to ChemistUpgradeManager.SET_UPGRADE_STATE, and sets the disease phase on
 * PlayerData directly from its field. Most level groups are cumulative and unlock every tier up to
 * the chosen level, while health unlocks only the one tier that matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Cheat Progression", menuName = "Chemist/Cheat Progression")]
public class CheatProgressionSO : ScriptableObject
{
    [SerializeField]
    private List<ChemistEventEnum.ChemistEventID> completeEventList;
    [SerializeField]
    private List<ChemistEventEnum.ChemistEventID> activeEventList;

    /// <summary>
    /// Odin ValueDropdown attributes find these lists by their member name given as a string, so
    /// renaming one breaks the dropdowns that reference it; each entry maps a label to the int
    /// stored in the field.
    /// </summary>
    private static IEnumerable Level3 = new ValueDropdownList<int>()
    {
        {"1", 1},
        {"2", 2 },
        {"3", 3 },
    };

    private static IEnumerable Level4 = new ValueDropdownList<int>()
    {
        {"1", 1},
        {"2", 2},
        {"3", 3 },
        {"4", 4 }
    };

    private static IEnumerable Level5 = new ValueDropdownList<int>()
    {
        {"1", 1},
        {"2", 2},
        {"3", 3 },
        {"4", 4 },
        {"5", 5 }
    };

    /// <summary>
    /// The dropdown limits choices in the inspector only; an untouched field stays 0, which unlocks
    /// nothing for that group, and for diseaseLevel passes 0 to SetDiseasePhase.
    /// </summary>
    [SerializeField]
    [ValueDropdown("Level3")]
    private int toolsLevel;

    [SerializeField]
    [ValueDropdown("Level3")]
    private int houseLevel;

    [SerializeField]
    [ValueDropdown("Level3")]
    private int clinicLevel;

    [SerializeField]
    [ValueDropdown("Level4")]
    private int diseaseLevel;

    [SerializeField]
    [ValueDropdown("Level3")]
    private int mapProgressionLevel;

    [SerializeField]
    [ValueDropdown("Level4")]
    private int postDropLevel;

    [SerializeField]
    [ValueDropdown("Level5")]
    private int cauldronLevel;

    [SerializeField]
    [ValueDropdown("Level5")]
    private int healthLevel;

    /// <summary>
    /// Activate this Cheat Progression
    /// </summary>
    [Button(ButtonSizes.Large, ButtonStyle.Box)]
    public void ActivateCheat()
    {
        // Events are completed before any are activated, so every listed completion has been
        // applied by the time the first activation runs.
        for (int i = 0; i < completeEventList.Count; i++)
        {
            ChemistEventManager.COMPLETE_EVENT(completeEventList[i]);
        }

        for (int i = 0; i < activeEventList.Count; i++)
        {
            ChemistEventManager.ACTIVATE_EVENT(activeEventList[i], 0);
        }


        Debug.Log(toolsLevel + " - " + cauldronLevel);
        // Tool tiers stack: with toolsLevel 2 the first two blocks run, setting the sickle, axe
        // and hammer tier 01 and 02 upgrades, while the tier 03 upgrades are not touched.
        if (toolsLevel >= 1)
        {

            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_SICKLE_01, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_AXE_01, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_HAMMER_01, true);
        }

        if (toolsLevel >= 2)
        {

            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_SICKLE_02, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_AXE_02, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_HAMMER_02, true);
        }

        if (toolsLevel >= 3)
        {

            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_SICKLE_03, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_AXE_03, true);
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.TOOL_HAMMER_03, true);
        }

        //
        //  LEVEL POTION HOUSE (1,2,3)
        //
        if (houseLevel >= 1)
        {
            // Same cumulative pattern as the tools: houseLevel 3 sets POTION_HOUSE_01, 02 and 03
            // in that order.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POTION_HOUSE_01, true);
        }

        if (houseLevel >= 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POTION_HOUSE_02, true);
        }

        if (houseLevel >= 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POTION_HOUSE_03, true);
        }

        //
        //  LEVEL CLINIC (1,2,3)
        //
        if (clinicLevel >= 1)
        {
            // Clinic tiers follow the same rule, so clinicLevel 1 sets only CLINIC_01.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CLINIC_01, true);
        }

        if (clinicLevel >= 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CLINIC_02, true);
        }

        if (clinicLevel >= 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CLINIC_03, true);
        }

        //
        //  DISEASE PHASE
        //
        PlayerData.SetDiseasePhase(diseaseLevel);

        //
        //  MAP PROGRESSION (1,2,3) 
        //
        if (mapProgressionLevel >= 1)
        {
            // Each map level adds one more unlock on top of the lower ones, so level 2 sets
            // IRE_LANDSLIDE and SNOW_GONDOLA but not GEYSER_REACTOR.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.IRE_LANDSLIDE, true);
        }

        if (mapProgressionLevel >= 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.SNOW_GONDOLA, true);
        }

        if (mapProgressionLevel >= 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.GEYSER_REACTOR, true);
        }

        //
        //  POST DROP ORDER (1,2,3,4)
        //
        if (postDropLevel >= 1)
        {
            // Post drop uses the four-entry dropdown, so up to four tiers can be set here, again
            // cumulatively.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POST_DROP_01, true);
        }

        if (postDropLevel >= 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POST_DROP_02, true);
        }

        if (postDropLevel >= 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POST_DROP_03, true);
        }

        if (postDropLevel >= 4)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.POST_DROP_04, true);
        }

        //
        //  CAULDRON (1,2,3,4,5)
        //
        if (cauldronLevel >= 1)
        {
            // Cauldron goes up to five cumulative tiers; cauldronLevel 4 sets CAULDRON_01 through
            // CAULDRON_04.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_01, true);
        }

        if (cauldronLevel >= 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_02, true);
        }

        if (cauldronLevel >= 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_03, true);
        }

        if (cauldronLevel >= 4)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_04, true);
        }

        if (cauldronLevel >= 5)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.CAULDRON_05, true);
        }

        //
        //  HEALTH (1,2,3,4,5)
        //
        if (healthLevel == 1)
        {
            // Unlike the groups above, the health checks are equality tests, so healthLevel 3 sets
            // only HP_03 and leaves HP_01 and HP_02 unchanged; each level from 1 to 5 sets exactly
            // one tier.
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.HP_01, true);
        }

        if (healthLevel == 2)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.HP_02, true);
        }

        if (healthLevel == 3)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.HP_03, true);
        }

        if (healthLevel == 4)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.HP_04, true);
        }

        if (healthLevel == 5)
        {
            ChemistUpgradeManager.SET_UPGRADE_STATE(UpgradeEnum.UpgradeID.HP_05, true);
        }

        Debug.Log("RUN MY CHEAT!");
    }
}
