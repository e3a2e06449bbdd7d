/*
 * ScriptableObject asset with one bullet type's tuning, as the inspector sets it. It holds
 * movement speed and curve, spawn offsets for each facing, collider size, sorting and material
 * overrides, an enemy to spawn, the explosion to play on timeout, and the sprite frames that give
 * the animation length.
 */
using System.Collections.Generic;
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Bullet Data", fileName = "BulletData_")]
public class BulletData : ScriptableObject
{
    public BulletID id;
    public float speedBullet;
    public Vector2 randomSpeedBullet;
    public string prefixNameSprite;
    public float maxDurationMoving;
    public AnimationCurve speedProjectileCurve;
    public Vector3 offsetPositionTop;
    public Vector3 offsetPositionRight;
    public Vector3 offsetPositionLeft;
    public Vector3 offsetPositionBottom;

    [Header("Collider")]
    public float colliderSize = 0;

    [Header("Setting Duration")]
    public bool isLooping;
    public bool isCustomDuration;
    public float customDuration;

    [Header("Spawn Enemy")]
    public MonsterEnum.MonsterID monsterID;

    [Header("Layer")]
    public bool isUseCustomSorting;
    public string customSortingLayer;
    public int customSortingOrder;

    [Header("Material")]
    public bool isCustomMaterial;
    public Material customMaterial;

    [Header("Explosion")]
    public bool isSpawnExplosionAfterTimeOut;
    public ExplosionID explosionID;
    public ExplosionID explosionID_shadow;

    [Header("Sprites")]
    public List<BulletDetail> bulletDetails;

    /// <summary>
    /// Uses customDuration when isCustomDuration is set, and otherwise 0.07 seconds per sprite
    /// frame, so 10 bulletDetails give 0.7. bulletDetails must be assigned unless a custom duration
    /// is used.
    /// </summary>
    public float durationAnimation => isCustomDuration ? customDuration : bulletDetails.Count * .07f;
}
