using UnityEngine;

[CreateAssetMenu(fileName = "WORLD_MAP_SETTING", menuName = "Chemist/Settings/World Map Setting")]
public class WorldMapSetting : ScriptableObject
{
    public float MIN_X;
    public float MAX_X;
    public float MIN_Y;
    public float MAX_Y;
}
