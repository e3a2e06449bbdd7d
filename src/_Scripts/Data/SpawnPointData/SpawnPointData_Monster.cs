/*
 * Monster spawn point asset that gates each day's generation on weather and event states before
 * rolling monsters from its table.
 */
using CharacterIDEnum;
using GlobalEnum;
using System.Collections.Generic;
using TimeEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Spawn Point Data/MONSTER", fileName = "SDP_General_Field1_Monster_NAMAMONSTER_INDEX")]
public class SpawnPointData_Monster : BaseSpawnPointData
{
    [Header("----------------------------------------------")]

    [SerializeField] private SpawnPoint_DICT_Monster monster_dict;
    public override CharacterType characterType => CharacterType.ENEMY;
    public override SpawnPointType spawnPointType => _spawnPointType;
    public SpawnPoint_DICT_Monster MONSTER_DICT => monster_dict;
    public override int GetTotalCanSpawned => totalMonsterPerDay;

    public void GeneratePerDay(Dictionary<string, List<TempSave_ENEMY_FIELD>> dict_has_been_spawned)
    {

        // Reset runs before any check, so a day that fails a check reports no monster IDs and zero
        // totals.
        Reset();

        // Chem Weather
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

        if (useActiveBetween)
        {
            // Spawns only while the start event is COMPLETED and the end event is still NONE; any
            // other combination returns.
            if (ChemistEventManager.GET_EVENT_STATE(GetActiveBetweenEventIDStart) != EventState.COMPLETED
                || ChemistEventManager.GET_EVENT_STATE(GetActiveBetweenEventIDEnd) != EventState.NONE)
            {
                //don't spawn
                return;
            }
        }

        if (useDisableBetween)
        {
            // Same condition as the active window, but here it blocks spawning instead of allowing
            // it.
            if (ChemistEventManager.GET_EVENT_STATE(GetDisableBetweenEventIDStart) == EventState.COMPLETED
                && ChemistEventManager.GET_EVENT_STATE(GetDisableBetweenEventIDEnd) == EventState.NONE)
            {
                //don't spawn
                return;
            }
        }

        // The save dictionary is stored only after every check passes, so a rejected day keeps the
        // dictionary the previous call stored.
        dict_has_been_spawned_ENEMY = dict_has_been_spawned;
        GeneratePerDay_Monster(MONSTER_DICT);

    }
}
