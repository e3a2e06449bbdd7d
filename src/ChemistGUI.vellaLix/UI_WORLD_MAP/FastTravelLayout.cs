/*
 * Builds a single-column grid with one row per FastTravelDummy. Each dummy is copied into a new
 * FastTravelData, which is handed to the button in that row.
 */
using System.Collections.Generic;
using UnityEngine;

public class FastTravelLayout : ChemistGridUILayout
{
    List<FastTravelData> travelDataList;

    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();

        travelDataList = new List<FastTravelData>();
    }

    public void SetFastTravelList(List<FastTravelDummy> _travelList)
    {
        ClearButtons();

        col = 1;
        row = _travelList.Count;

        CreateButtons();

        FastTravelData _travelData;

        for (int i = 0; i < row; i++)
        {
            _travelData = new FastTravelData();
            // Each row gets its own new FastTravelData, filled from the dummy through Clone.
            _travelData.Clone(_travelList[i]);

            FastTravelButton _fastTravelButton = (FastTravelButton)GetButtonByPosition(0, i);
            _fastTravelButton.Set(_travelData);
        }
    }
}
