/*
 * Keeps the duck areas assigned in the inspector and answers which area holds a point, using the
 * same even-odd polygon test as the bird manager. A context-menu call sets an event flag and
 * clears it again after 0.2 seconds through a coroutine. Random event positions come from the
 * bottom event list.
 */
using GameDataEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DuckManager : MonoBehaviour
{
    private static DuckManager instance;
    public static DuckManager Instance => instance;
    public AreaDict areaDuckDict;

    [Header("Event")]
    public List<Vector2> areaEventTop;
    public List<Vector2> areaEventBottom;
    [SerializeField] private bool isEventActive = false;
    public bool IsEventActive => isEventActive;

    private void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    #region TEST
    [ContextMenu("Call")]
    public void Call_All_Ducks()
    {
        isEventActive = true;
        StartCoroutine(test());
    }
    IEnumerator test()
    {
        // The flag stays true for about 0.2 seconds of scaled time before Stop_Call clears it.
        yield return new WaitForSeconds(0.2f);
        Stop_Call();
    }
    private void Stop_Call()
    {
        isEventActive = false;
    }
    #endregion

    #region API
    public EdgeCollider2D GET_AREA_BY_INDEX(int index)
    {
        foreach (KeyValuePair<int, EdgeCollider2D> area in areaDuckDict)
        {
            if (index == area.Key)
                return area.Value;
        }
        return null;
    }
    /// <summary>
    /// Returns the first matching area key, and 0 when no area contains the point, so a miss and
    /// area 0 give the same result.
    /// </summary>
    public int GET_INDEX_IN_AREA(Vector2 point)
    {
        foreach (KeyValuePair<int, EdgeCollider2D> area in areaDuckDict)
        {
            if (IS_POSITION_IN_AREA(point, area.Value))
            {
                return area.Key;
            }
        }
        return 0;
    }
    public bool IS_POSITION_IN_AREA(Vector2 point, EdgeCollider2D area)
    {
        // A missing collider counts as not containing the point, so a null entry is skipped.
        if (area == null)
        {
            return false;
        }

        Vector2[] polygon = area.points;
        int pointCount = polygon.Length, i = 0;
        bool inside = false;
        float pointX = point.x;
        float pointY = point.y;
        Vector2 lastPoint = polygon[pointCount - 1];
        float startX, startY, endX = lastPoint.x;
        float endY = lastPoint.y;
        while (i < pointCount)
        {
            startX = endX; startY = endY;
            Vector2 point2 = polygon[i++];
            endX = point2.x; endY = point2.y;
            inside ^= (endY > pointY ^ startY > pointY) && (pointX - endX < (pointY - endY) * (startX - endX) / (startY - endY));
        }
        return inside;
    }
    public Vector3 GetRandomPositionEvent()
    {
        int index = Random.Range(0, areaEventBottom.Count - 1);
        // The z value is y divided by 10, so a point at y = 5 gets z = 0.5.
        return new Vector3(areaEventBottom[index].x, areaEventBottom[index].y, areaEventBottom[index].y / 10f);
    }
    #endregion
}
