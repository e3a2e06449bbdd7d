/*
 * Rebuilds the research grid as a single column with one row per pending research entry. Each
 * button is cast to ResearchList and filled from that entry's ResearchDataSO, so the grid's
 * buttons must be ResearchList instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

public class ResearchLayout : ChemistGridUILayout
{
    public void RefreshResearchList()
    {
        List<PotionEnum.PotionID> _researchList = PotionDataManager.GET_RESEARCH_LIST;
        ClearButtons();
        col = 1;
        row = _researchList.Count;
        CreateButtons();

        for (int i = 0; i < row; i++)
        {
            ResearchList _button = (ResearchList)GetButtonByPosition(0, i);
            _button.AssignButtonListPosition();
            ResearchDataSO _data = PotionDataManager.GET_RESEARCH_DATA(_researchList[i]);
            _button.Set(_data);
        }
    }
}
