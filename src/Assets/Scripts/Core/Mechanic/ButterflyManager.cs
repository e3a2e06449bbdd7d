/*
 * Maps integer keys to polygon areas and finds which area holds a point, using an even-odd ray
 * test on each area's collider vertices. Instance is set in Awake and cleared in OnDestroy, so
 * callers can use it only while this object is alive.
 */
using UnityEngine;

public class ButterflyManager : MonoBehaviour
{
    private static ButterflyManager instance;
    public static ButterflyManager Instance { get => instance; }

    public AreaDict areaDict;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Scans every entry and returns null when no key matches.
    /// </summary>
    public EdgeCollider2D GET_AREA_BY_INDEX(int index)
    {
        foreach(var item in areaDict)
        {
            if(index == item.Key)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the key of the first area, in dictionary order, that contains the point, or 0 if
    /// none does.
    /// </summary>
    public int GET_INDEX_IN_AREA(Vector2 point)
    {
        foreach (var item in areaDict)
        {
            if (IS_POSITION_IN_AREA(point, item.Value))
            {
                return item.Key;
            }
        }
        return 0;
    }

    public bool IS_POSITION_IN_AREA(Vector2 point, EdgeCollider2D area)
    {
        if (area == null)
            return false;

        Vector2[] polygonPoints = area.points;
        int edgeCount = polygonPoints.Length;
        int i = 0;

        bool hit = false;

        float x = point.x;
        float y = point.y;
        float polygonVerticesX_Prev;  // polygonPoints[i - 1].x
        float polygonVerticesY_Prev;  // polygonPoints[i - 1].y
        // Starting from the last vertex closes the polygon with the edge from last to first.
        float polygonVerticesX = polygonPoints[edgeCount - 1].x;
        float polygonVerticesY = polygonPoints[edgeCount - 1].y;

        while (i < edgeCount)
        {
            polygonVerticesX_Prev = polygonVerticesX;
            polygonVerticesY_Prev = polygonVerticesY;
            polygonVerticesX = polygonPoints[i].x;
            polygonVerticesY = polygonPoints[i++].y;
            // Toggles when the edge straddles the horizontal line through the point and crosses it
            // to the point's right. The straddle check runs first, so the division never sees
            // equal Y values. For square (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edge at
            // x=2 counts, giving true.
            hit ^= (polygonVerticesY > y ^ polygonVerticesY_Prev > y) && (x - polygonVerticesX) < (y - polygonVerticesY) * (polygonVerticesX_Prev - polygonVerticesX) / (polygonVerticesY_Prev - polygonVerticesY);
        }

        return hit;
    }
}
