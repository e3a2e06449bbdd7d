/*
 * Maps fast travel IDs to world positions. Add inserts an entry, GetPosition reads one and HasKey
 * checks for one.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Fast Travel Point", menuName="Chemist/Settings/Fast Travel Point")]
public class FastTravelPointSO : ScriptableObject
{
    public FastTravelPointDict              fastTravelPointList;

    public void Add(FastTravelEnum.FastTravelID _fastTravelID, Vector3 _pos)
    {
        fastTravelPointList.Add(_fastTravelID,_pos);
    }

    /// <summary>
    /// The dictionary lookup expects the ID to exist, so guard with HasKey.
    /// </summary>
    public Vector3 GetPosition(FastTravelEnum.FastTravelID _fastTravelID)
    {
        return fastTravelPointList[_fastTravelID];
    }

    public bool HasKey(FastTravelEnum.FastTravelID _fastTravelID)
    {
        return fastTravelPointList.ContainsKey(_fastTravelID);
    }


   

}
