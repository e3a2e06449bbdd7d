/*
 * Tool data for a projectile tool that adds the BulletID it is tied to on top of the shared tool
 * settings.
 */
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Battle/Data/ToolsData/_PROJECTILE", fileName = "ToolsData_PROJECTILE_ ")]
public class ToolsData_Projectile : ToolsData
{
    [Header("Specific Settings")]

    [SerializeField] private BulletID _projectileID;

    public BulletID projectileID => _projectileID;
}
