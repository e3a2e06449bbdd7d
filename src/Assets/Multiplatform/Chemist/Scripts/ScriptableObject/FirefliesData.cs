/*
 * ScriptableObject asset with a map region's fireflies settings: count, spawn time and the
 * lighting and particle colors.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Fireflies Data", fileName = "FirefliesData_")]
public class FirefliesData : ScriptableObject
{
    public GlobalEnum.MapRegion region;
    public float totalFireflies;
    public float spawnTime;
    public Color lightingColor;
    public Color firefliesStartColor;
    public Color firefliesOverLifetimeColor;
    public float targetColor;
}
