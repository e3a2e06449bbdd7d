/*
 * Resource spawn point asset whose daily generation checks weather and the required event, then
 * rolls resources from its table.
 */
using CharacterIDEnum;
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Spawn Point Data/RESOURCES", fileName = "SDP_General_Field1_Resources_NAMATYPERESOURCES_INDEX")]
public class SpawnPointData_Resources : BaseSpawnPointData
{
    [Header("----------------------------------------------")]

    [SerializeField] private SpawnPoint_DICT_Resources resources_dict;
    public override CharacterType characterType => CharacterType.RESOURCES;
    public override SpawnPointType spawnPointType => _spawnPointType;
    public SpawnPoint_DICT_Resources RESOURCES_DICT => resources_dict;
    public override int GetTotalCanSpawned => totalResourcesPerDay;
    public void GeneratePerDay(Dictionary<string, List<TempSave_RESOURCES_FIELD>> dict_has_been_spawned)
    {
        // Cleared first so a rejected day reports zero resources; unlike the monster version, the
        // active and disable event windows are not checked.
        Reset();


        if (!weatherSpawnList.Contains(WeatherManager.WEATHER_STATE))
        {
            return;
        }

        if (GetReqEventIDEnum != ChemistEventEnum.ChemistEventID.NONE
            && ChemistEventManager.GET_EVENT_STATE(GetReqEventIDEnum) != EventState.COMPLETED)
        {
            //don't spawn
            return;
        }

        // Saved entries limit counts and free positions inside GeneratePerDay_Resources.
        dict_has_been_spawned_RESOURCES = dict_has_been_spawned;
        GeneratePerDay_Resources(RESOURCES_DICT);
    }

}
