/*
 * A serializable pair that stores a row index and a tick rate.
 */
using UnityEngine;

[System.Serializable]
public class DodgePatternData
{
    public int row;
    public float tickRate;

    public DodgePatternData()
    {

    }
}
