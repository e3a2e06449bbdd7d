/*
 * Asset holding a list of world positions that is edited in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Utils/PositionPointSO", fileName = "PPS_")]
public class PositionPointSO : ScriptableObject
{
    public List<Vector3> POSITIONS;
}
