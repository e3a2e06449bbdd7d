/*
 * Region asset that exposes its map region and spawn-point dictionary as read-only properties. The
 * values are set in the inspector through private serialized fields.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Region Data" , fileName = "Region Data")]
public class RegionData : ScriptableObject
{
    [SerializeField] GlobalEnum.MapRegion _mapRegion;
    public GlobalEnum.MapRegion mapRegion => _mapRegion;

    [SerializeField] RegionSpawnPointDict _regionSpawnPointDict;
    public RegionSpawnPointDict regionSpawnPointDict => _regionSpawnPointDict;
}
