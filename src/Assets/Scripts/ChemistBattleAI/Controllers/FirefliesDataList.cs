/*
 * Serializable wrapper that holds a list of FirefliesData, created empty in the constructor.
 */
using System.Collections.Generic;

[System.Serializable]
public class FirefliesDataList
{
    public List<FirefliesData> firefliesDataList;

    public FirefliesDataList()
    {
        firefliesDataList = new List<FirefliesData>();
    }
}
