/*
 * ScriptableObject asset for one particle type: its layer name, duration, sprite prefix and
 * indices, and whether it rotates randomly.
 */
using System.Collections.Generic;
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Particle Data", fileName = "ParticleData_")]
public class ParticleData : ScriptableObject
{
    public ParticleID id;
    public string layer = "In World UI";
    public float duration;
    public string prefixNameSprite;
    public bool isRandomRotate;

    public List<int> indexSprites;

}
