/*
 * Shared game-wide constants held as static readonly fields: vectors, colours, timing values,
 * gameplay caps and direction tables. Unity struct types such as Vector3 and Color cannot be
 * const, so these fields are set once during type initialisation. The three direction tables use
 * the same order, clockwise from up, so one index picks matching entries in each table.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticParameter
{
    //SINGLE VECTOR
    public static readonly Vector3 VECTOR_ZERO = Vector3.zero;
    public static readonly Vector3 VECTOR_ONE = Vector3.one;
    public static readonly Vector3 VECTOR_OUT_FROM_SCREEN = new Vector3(2000, 2000, 2000);
    public static readonly Vector3 VECTOR_1_POINT_5 = new Vector3(1.5f, 1.5f, 1.5f);
    public static readonly Vector3 VECTOR_2 = new Vector3(2, 2, 2);
    public static readonly Vector3 EVENT_CHEAT_POSITION = new Vector3(-11065, 4328, 436.5f);

    //COLOR
    public static readonly Color DEFAULT_COLOR = new Color(1F, 1F, 1F, 1F);
    public static readonly Color DISABLE_UI_COLOR = new Color(0.6F, 0.6F, 0.6F, 1F);
    public static readonly Color UNUSED_UI_COLOR = new Color(0.4F, 0.4F, 0.4F, 1F);
    public static readonly Color BLACK_COLOR = new Color(0F, 0F, 0F, 1F);
    /// <summary>
    /// Dividing by 255F keeps the arithmetic in float and turns a 0–255 channel value into Unity's
    /// 0–1 range: 77 / 255F ≈ 0.302, whereas the integer division 77 / 255 would be 0.
    /// </summary>
    public static readonly Color SHADOW_COLOR = new Color(1F, 1F, 1F, 77 / 255F);
    public static readonly Color RED_TEXT_COLOR = new Color(223/ 255F, 78/ 255F, 92/ 255F, 1F);
    public static readonly Color BLUE_TEXT_COLOR = new Color(0, 128 / 255F, 135 / 255F, 255 / 255F);
    public static readonly Color PINK_TEXT_COLOR = new Color(0, 128 / 255F, 135 / 255F, 255 / 255F);
    public static readonly Color MATERIAL_TEXT_COLOR = new Color(74 / 255F, 74 / 255F, 109 / 255F, 1F);
    public static readonly Color BUTTON_HOVER_COLOR = new Color(145 / 255F, 130 / 255F, 82 / 255F, 90/ 255F);

    //FLOAT
    public static readonly float BLACKSCREEN_ALPHA = 0.5F;
    public static readonly float CAMERA_SWITCH_DELAY = 0.5f;

    //INT
    public static readonly int FRAME_DELAY = 5;

    /// CHARACTER CUSTOM COLOR
    public static readonly Color SKIN_DEFAULT_COLOR = new Color(1F, 219 / 255F, 159 / 255F, 1);
    public static readonly Color HAIR_DEFAULT_COLOR = new Color(151 / 255F, 85 / 255F, 62 / 255F, 1);
    public static readonly Color EYES_DEFAULT_COLOR = new Color(207 / 255F, 95 / 255F, 69 / 255F, 1F);
    public static readonly Color CLOTH_DEFAULT_COLOR = new Color(138 / 255F, 147 / 255F, 148 / 255F, 1F);
    public static readonly Color CAPE_DEFAULT_COLOR = new Color(61 / 255F, 143 / 255F, 160 / 255F, 1F);

    //GAMEPLAY BATTLE
    public static readonly int MAX_HEALTH = 10;
    public static readonly int SICK_HEALTH_THRESHOLD = 4;
    public static readonly int AWAY_COUNT = 4;
    public static readonly int CURE_DELAY_COUNT = 5;

    //INVENTORY
    public static readonly int CRAFTING_BOARD_SIZE = 7;

    //OTHER
    public static readonly int COLOR_CODE_LENGTH = 8 * 2 + 1;

    public static readonly int MAX_GOLD = 999999;
    public static readonly int MAX_WOOD = 99999;
    public static readonly int MAX_STONE = 99999;
    public static readonly int MAX_ITEM_QTY = 99;

    /// <summary>
    /// Eight directions clockwise from up (0, 1). The diagonals use 0.7, which gives a length of
    /// √0.98 ≈ 0.99, close to unit length. Readonly stops the list from being reassigned but not
    /// from being edited, and every user shares this one list.
    /// </summary>
    public static readonly List<Vector2> VECTOR_DIRECTION = new List<Vector2>
    {
        new Vector2(0, 1),
        new Vector2 (0.7f, 0.7f),
        new Vector2 (1, 0),
        new Vector2 (0.7f, -0.7f),
        new Vector2 (0, -1),
        new Vector2 (-0.7f, -0.7f),
        new Vector2 (-1, 0),
        new Vector2 (-0.7f, 0.7f),
    };

    /// <summary>
    /// Same eight directions in the same order, but the diagonals are (±1, ±1) with length √2 ≈
    /// 1.41, so they are not normalised.
    /// </summary>
    public static readonly List<Vector2> VECTOR_DIRECTION_CIRCLE = new List<Vector2>
    {
        new Vector2(0, 1),
        new Vector2(1,1),
        new Vector2 (1, 0),
        new Vector2(1, -1),
        new Vector2 (0, -1),
        new Vector2(-1, -1),
        new Vector2 (-1, 0),
        new Vector2(-1, 1),
    };

    /// <summary>
    /// Each Vector4 packs two 2D unit vectors, (x, y) and (z, w), that bound a 45° sector centred
    /// on the same-index direction; for example, (0.375, 0.927) lies about 22° off up. Each entry's
    /// second pair equals the next entry's first pair, and the last entry wraps to the first, so
    /// the eight sectors tile the circle.
    /// </summary>
    public static readonly List<Vector4> VECTOR_CONE_DIRECTION = new List<Vector4>
    {
        new Vector4(-0.375f,0.927f,   0.375f,0.927f),
        new Vector4(0.375f,  0.927f,  0.927f,0.375f),
        new Vector4(0.927f,0.375f,    0.927f,-0.375f),

        new Vector4(0.927f,-0.375f,    0.375f,  -0.927f),
        new Vector4(0.375f,  -0.927f, -0.375f,-0.927f),
        new Vector4(-0.375f,-0.927f,    -0.927f,-0.375f),

        new Vector4(-0.927f,-0.375f,    -0.927f,0.375f),
        new Vector4(-0.927f,0.375f,  -0.375f,0.927f),
    };
}
