/*
 * After the base grid refresh, redraws every save-slot button in the first column from the save
 * data it already holds.
 */
using UnityEngine;

public class LoadGameLayout : ChemistGridUILayout
{
    #region METHOD
    public override void RefreshLayout()
    {
        base.RefreshLayout();

        for (var i = 0; i < row; i++)
        {
            var loadList = (LoadList)GetButtonByPosition(0, i);
            loadList.RefreshButton();
        }
    }
    #endregion
}
