/*
 * Serializable wrapper around a list of TempSave_RESOURCES_FIELD entries, which starts as an empty
 * list rather than null.
 */
using System.Collections.Generic;

[System.Serializable]
public class ResourcesCollectionPerDay
{
    public List<TempSave_RESOURCES_FIELD> ListResources;

    public ResourcesCollectionPerDay()
    {
        ListResources = new List<TempSave_RESOURCES_FIELD>();
    }
}
