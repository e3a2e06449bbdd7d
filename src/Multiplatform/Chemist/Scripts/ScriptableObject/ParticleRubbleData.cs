/*
 * ScriptableObject asset listing the sprite indices for one rubble particle type, with a random
 * sprite lookup.
 */
using System.Collections.Generic;
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Particle Rubble Data", fileName = "ParticleRubbleData_")]
public class ParticleRubbleData : ScriptableObject
{
    public ParticleRubbleID id;

    public List<int> indexRandomSprites;

    /// <summary>
    /// The sprite name is the enum name, an underscore and a random listed index. An empty or null
    /// list returns null.
    /// </summary>
    public Sprite GetRandomRubbleSprite()
    {
        if (indexRandomSprites == null || indexRandomSprites.Count == 0) return null;

        return ChemistTextureAtlasManager.GET_SPRITE(id.ToString() + "_" + indexRandomSprites[Random.Range(0, indexRandomSprites.Count)].ToString());
    }
}
