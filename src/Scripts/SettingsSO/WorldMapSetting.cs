/*
 * Asset of world-map limits grouped under Inspector headers: container bounds, cursor speed and
 * bounds, scroll offset bounds and normalize ranges. Each group is a min/max pair per axis. Only
 * MAP_MOVE_SPEED has a non-zero default, which is 5.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WORLD_MAP_SETTING", menuName = "Chemist/Settings/World Map Setting")]
public class WorldMapSetting : ScriptableObject
{
    [Header("Map Container")]
    public float MIN_X;
    public float MAX_X;
    public float MIN_Y;
    public float MAX_Y;

    [Header("Cursor")]
    public float MAP_MOVE_SPEED = 5f;
    public float MIN_CURSOR_X;
    public float MAX_CURSOR_X;
    public float MIN_CURSOR_Y;
    public float MAX_CURSOR_Y;

    [Header("Map Scroll Offset")]
    public float OFFSET_MIN_X;
    public float OFFSET_MAX_X;
    public float OFFSET_MIN_Y;
    public float OFFSET_MAX_Y;

    [Header("Normalize")]
    public float NORMALIZE_MIN_X;
    public float NORMALIZE_MAX_X;
    public float NORMALIZE_MIN_Y;
    public float NORMALIZE_MAX_Y;
}
