/*
 * Map resource marker asset holding a list of stacked item entries; its resource ID comes from
 * parsing the asset's own name as a MapResourceID, falling back to NONE when no member matches.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using MapResourceEnum;
using System.Collections.Generic;
using System;

[Serializable]
[CreateAssetMenu(fileName = "New Map Resource Info", menuName = "Chemist/Map/Resource Marker")]
public class MapResourceSO : ScriptableObject
{
    public List<ItemIDStacking> resourceList;
    public MapResourceID GetResourceDataID
    {
        get
        {
            if (!Enum.TryParse(this.name, out MapResourceID id))
            {
                return MapResourceID.NONE;
            }
            return id;
        }
    }
}
