/*
 * Loads the white square sprite from Resources on first use and returns the cached sprite
 * afterwards.
 */
using UnityEngine;

public static class GraphicAssets
{
    private static Sprite whiteSquare;

    public static Sprite WHITE_SQUARE
    {
        get
        {
            if (whiteSquare == null)
                whiteSquare = Resources.Load<Sprite>("Graphics/WHITE_SQUARE");
            return whiteSquare;
        }
    }
}
