/*
 * Recolors a sprite through a 256 by 1 lookup texture bound to the material's _SwapTex. SwapColor
 * writes a color at the pixel index that a SwapIndex value holds, then uploads the texture.
 */
using UnityEngine;

public class CharacterCreator : MonoBehaviour
{
    public enum SwapIndex : int
    {
        Hair_1 = 10,
        Hair_2 = 20,
        Hair_3 = 30,
        Hair_4 = 40,
        Eye_1 = 50,
        Eye_2 = 60,
        Eye_3 = 70,
        Skin_1 = 80,
        Skin_2 = 90,
        Skin_3 = 100,
        Cloth_1 = 110,
        Cloth_2 = 120,
        Cloth_3 = 130,
        Robe_1 = 140,
        Robe_2 = 150,
        Robe_3 = 160,
    }
    private Texture2D mColorSwapTex;
    private Color[] mSpriteColors;
    private SpriteRenderer mSpriteRenderer;

    private void Awake()
    {
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        InitColorSwapTex();
    }

    private void InitColorSwapTex()
    {
        // 256 pixels cover every SwapIndex value, the largest being 160; every pixel starts as
        // transparent black.
        Texture2D tex = new Texture2D(256, 1, TextureFormat.RGBA32, false, false);
        // Point filtering keeps neighbouring entries from blending when sampled.
        tex.filterMode = FilterMode.Point;
        for (int i = 0; i < tex.width; i++)
        {
            tex.SetPixel(i, 0, new Color(0, 0, 0, 0));
        }
        tex.Apply();
        if (mSpriteRenderer != null)
        {
            // Renderer.material gives this renderer its own material instance, so the swap texture
            // affects only this sprite.
            mSpriteRenderer.material.SetTexture("_SwapTex", tex);
        }

        mSpriteColors = new Color[tex.width];
        mColorSwapTex = tex;
    }

    public void SwapColor(SwapIndex index, Color color)
    {
        // Initializes lazily when called before Awake has run.
        if (mColorSwapTex == null)
        {
            mSpriteRenderer = GetComponent<SpriteRenderer>();
            InitColorSwapTex();
        }

        mSpriteColors[(int)index] = color;
        mColorSwapTex.SetPixel((int)index, 0, color);
        // Apply uploads the change; until it runs, the shader keeps the old colors.
        mColorSwapTex.Apply();
    }
}
