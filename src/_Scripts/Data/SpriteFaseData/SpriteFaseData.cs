/*
 * Asset holding a resource's sprites for one map region. It has one sprite per fase and a rubble
 * particle ID for rocks. Trees also get base, chunk, falling, leaf and shadow frame lists, split
 * left and right.
 */
using GlobalEnum;
using ResourcesEnum;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "Data/Sprite Fase Data", fileName = "SpriteFase_")]
public class SpriteFaseData : ScriptableObject
{
    public MapRegion mapRegion;
    public Sprite fase_1_Sprite;
    public Sprite fase_2_Sprite;

    [Header("Rock Only")]
    public ParticleRubbleID particelRemahID;

    [Header("Tree Only")]
    public Sprite baseTreeSprite;
    public Sprite chunkTreeSprite;
    public List<Sprite> treeFallingSpritesLeft;
    public List<Sprite> treeFallingSpritesRight;

    [Header("Tree Leaf")]
    public List<Sprite> treeFallingSpritesLeft_fase1;
    public List<Sprite> treeFallingSpritesRight_fase1;

    [Header("Tree Chunk")]
    public List<Sprite> treeChunkFallingSpritesLeft_fase1;
    public List<Sprite> treeChunkFallingSpritesRight_fase1;

    [Header("Tree Fall Shadow")]
    public List<Sprite> treeFallingSpritesShadowLeft;
    public List<Sprite> treeFallingSpritesShadowRight;

    /// <summary>
    /// Only FASE_1 selects fase_1_Sprite; every other fase value returns fase_2_Sprite.
    /// </summary>
    public Sprite GetFaseSprite(ResourcesFase fase)
    {
        return fase == ResourcesFase.FASE_1 ? fase_1_Sprite : fase_2_Sprite;
    }
}
