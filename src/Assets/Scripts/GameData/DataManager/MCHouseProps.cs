/*
 * Player-house interior that shows only the model for the current house level, then refreshes the
 * lights like any interior.
 */
using System.Collections.Generic;
using UnityEngine;

public class MCHouseProps : BuildingInteriorProps
{
    [SerializeField] private List<GameObject> houseLevelList;

    public void RefreshPlayerHouse()
    {
        if (houseLevelList != null && houseLevelList.Count > 0)
        {
            // Out-of-range levels are clamped, e.g. level 5 with three models shows index 2 and
            // hides the rest.
            int _level = Mathf.Clamp(ChemistUpgradeManager.GET_HOUSE_LEVEL, 0, houseLevelList.Count - 1);
            for (int i = 0; i < houseLevelList.Count; i++)
            {
                if (houseLevelList[i] != null)
                {
                    houseLevelList[i].SetActive(i == _level);
                }
            }
        }

        RefreshLight();
    }
}
