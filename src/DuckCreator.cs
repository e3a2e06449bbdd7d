/*
 * Recolors a sprite through a 256 by 1 lookup texture set as the material's _SwapTex. Every entry
 * starts fully transparent, and SwapColor fills single entries whose x position is one of the enum
 * values. Awake builds the texture before any swap, because SwapColor writes into the arrays and
 * texture made there.
 */
using UnityEngine;

public class DuckCreator : MonoBehaviour
{
    /// <summary>
    /// Each value is a column in the 256-wide swap texture.
    /// </summary>
    public enum SwapIndexBird : int{
        Skin = 0,
        Shading_1 = 158,
        Shading_2 = 210,
    }
    private Texture2D mColorSwapTex;
    private Color[] mSpriteColors;
    private SpriteRenderer mSpriteRenderer;

    private void Awake()
    {
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        InitColorSwapTex();
        
        SwapColor(SwapIndexBird.Skin, new Color(1.133333333333f, 1.0311111111f, 0.9288888889f)); 
        SwapColor(SwapIndexBird.Shading_1, new Color(0.9777777777777f, 0.8222222222f, 0.7155555555556f)); 
        SwapColor(SwapIndexBird.Shading_2, new Color(0.8177777777776f, 0.666666666666f ,0.54666666668f)); 
    }

    public void InitColorSwapTex()
    {
        // Uses no mipmaps, and point filtering keeps neighbouring entries from blending when
        // sampled.
        Texture2D tex = new Texture2D(256, 1, TextureFormat.RGBA32, false, false);
        tex.filterMode = FilterMode.Point;
        for (int i = 0; i < tex.width; i++)
        {
            tex.SetPixel(i, 0, new Color(0, 0, 0, 0));
        }
        tex.Apply();
        // Reading renderer.material gives this renderer its own material copy, so the swap texture
        // affects only this sprite.
        mSpriteRenderer.material.SetTexture("_SwapTex", tex);

        mSpriteColors = new Color[tex.width];
        mColorSwapTex = tex;
    }
    public void SwapColor(SwapIndexBird index, Color color)
    {
        // mSpriteColors mirrors the texture's pixels; Apply uploads the whole texture again on
        // every swap.
        mSpriteColors[(int)index] = color;
        mColorSwapTex.SetPixel((int)index, 0, color);
        mColorSwapTex.Apply();
    }
}
