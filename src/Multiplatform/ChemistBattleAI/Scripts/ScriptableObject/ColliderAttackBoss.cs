/*
 * Serializable pairing of a boss's box collider with its attack collider settings.
 */
using UnityEngine;
using System.Collections.Generic;
using ChemistBattleAI;

[System.Serializable]
public class ColliderAttackBoss
{
    public BoxCollider2D collider;
    public List<ColliderSettings> colliderAttack;
}
