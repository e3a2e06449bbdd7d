/*
 * ScriptableObject asset with one resource's falling-leaf particle settings. It picks a random
 * leaf sprite from the atlas and a random uniform scale.
 */
using System.Collections.Generic;
using ResourcesEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Particle Leaf Data", fileName = "ParticleLeafData_")]
public class ParticleLeafData : ScriptableObject
{
    public ResourcesID id;
    public string prefixNameSprite;
    public Vector2 randomSize;
    public List<int> indexRandomSprites;

    [Header("Settingan lainnya")]
    public float defaultRadius;
    public float defaultDuration;
    public float defaultDistance;
    public Vector2 minMaxXStartSpawn;
    public Vector2 minMaxYStartSpawn;
    public Vector2 minMaxX;
    public float maxYMin;

    /// <summary>
    /// Builds the atlas name from the prefix plus one random listed index. The integer Random.Range
    /// excludes the count, so every index can be chosen. A null or empty list returns null.
    /// </summary>
    public Sprite GetRandomSprite()
    {
        if (indexRandomSprites == null || indexRandomSprites.Count == 0) return null;

        return ChemistTextureAtlasManager.GET_SPRITE(prefixNameSprite + indexRandomSprites[Random.Range(0, indexRandomSprites.Count)].ToString());
    }

    /// <summary>
    /// One random value within randomSize is used for both x and y, with z kept at 1, so leaves
    /// scale evenly.
    /// </summary>
    public Vector3 GetRandomSize()
    {
        float rndSize = Random.Range(randomSize.x, randomSize.y);
        return new Vector3(rndSize, rndSize, 1);
    }
}
