/*
 * Defines two serializable holders for bullet and explosion settings, each pairing a sprite index
 * with collider settings, so they can be edited as nested inspector fields.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletDetail
{
    /// <summary>
    /// The bullet sprite index is stored as text, unlike the explosion index.
    /// </summary>
    public string indexSprite;
    public bool hideCollider;
    public Vector2 offsetColliderAndSpawnExplosion;
}

[Serializable]
public class ExplosionDetail
{
    public int indexSprite;
    public float radiusCollider;
    public Vector2 offsetCollider;
}
