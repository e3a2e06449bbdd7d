/*
 * Event action that moves the game to another map region named by a string. SetInitialAction
 * parses the string into mapRegionEnum; on failure it logs the string, and the field keeps its
 * current value. DoAction and SetSkipAction both switch the region, but only DoAction calls
 * EndAction.
 */
using GlobalEnum;
using UnityEngine;

namespace ChemistEventActionScript
{
    [System.Serializable]
    public class ChemistEventScriptPortal : ChemistEventScriptActionBase
    {
        public string mapRegion;
        private GlobalEnum.MapRegion mapRegionEnum;

        public override void SetInitialAction()
        {
            if(!System.Enum.TryParse<GlobalEnum.MapRegion>(mapRegion, out mapRegionEnum))
            {
                Debug.LogError("ERROR PARSING ID : " + mapRegion);
                return;
            }
        }

        public override void DoAction()
        {
            ChangeRegion();
            EndAction();
        }

        public override void SetSkipAction()
        {
            ChangeRegion();
        }

        private void ChangeRegion()
        {

            // No Changes
            if (RegionDataManager.SelectedMapRegion == mapRegionEnum)
            {
                return;
            }

            // Weather is given the old and new regions before the region data is replaced, while
            // SelectedMapRegion still holds the old region.
            WeatherManager.CHANGE_WEATHER_REGION(RegionDataManager.SelectedMapRegion, mapRegionEnum);
            RegionDataManager.SET_NEW_REGION(mapRegionEnum);
            // This reads the region after the update, so weapons are restricted only when the new
            // region is CITY.
            UIManager.GAME_HUD.RestrictWeapon(RegionDataManager.SelectedMapRegion == GlobalEnum.MapRegion.CITY);

        }

        public void Clone(ChemistEventScriptPortal target)
        {
            if (target == null)
                return;

            this.mapRegion = target.mapRegion;
        }

    }
}
