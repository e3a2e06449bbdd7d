/*
 * Names the eight compass directions plus None = 0, numbered clockwise from Top = 1 to LeftTop =
 * 8.
 */
using UnityEngine;

namespace GlobalEnum
{
    [System.Serializable]
    public enum Direction
    {
        None = 0,
        Top = 1,
        TopRight = 2,
        Right = 3,
        RightBottom = 4,
        Bottom = 5,
        BottomLeft = 6,
        Left = 7,
        LeftTop = 8,
    }
}
