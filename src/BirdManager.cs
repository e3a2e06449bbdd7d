/*
 * Groups bird spawn points by the polygon area that contains them and hands out random targets
 * from those groups. Awake first fills the city area table from the EdgeCollider2D children of a
 * root transform, then sorts every spawn position into the area whose outline holds it. The area
 * table chosen in Regenerate is shared state that the lookup methods read, so it must be set
 * before any point test. Call_Birds stores an event index and passes it to every bird added
 * through AddBird.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;
public class BirdManager : MonoBehaviour
{
    /// <summary>
    /// Holds the last index passed to Call_Birds.
    /// </summary>
    public int INDEX_POINT_EVENT;
    private static BirdManager instance;
    public static BirdManager Instance => instance;

    [Header("--------------- City ---------------")]
    public BaseSpawnPointData spawnPointBirdCity;
    public Transform rootAreaBirdCity;
    public AreaDict areaBirdDictCity;

    [Header("----------------------------------")]
    public AreaDict selectedAreaBirdDict;
    public AreaBird_GroupPoint_Dict areaBird_GroupPoint_Dict;

    [Header("----------------------------------")]
    [SerializeField] private List<Animal_Bird> listBird;

    private void Awake()
    {
        // The instance is set before any area work, so other components can reach the manager as
        // soon as Awake has run.
        instance = this;
        // A fresh list here means only birds added after this Awake are called by Call_Birds.
        listBird = new List<Animal_Bird>();

        // Init must come first because Regenerate reads the area table that Init fills.
        Init();
        Regenerate(spawnPointBirdCity, areaBirdDictCity);
    }
    private void Init()
    {
        Inits(areaBirdDictCity, rootAreaBirdCity);
    }
    private void Inits(AreaDict area, Transform root)
    {
        if (area == null)
        {
            area = new AreaDict();
        }
        else
        {
            area.Clear();
        }
        // Keys are child positions, so the first child is area 0 and keys run from 0 to childCount
        // minus 1; a child with no EdgeCollider2D is stored as null.
        for (int a = 0; a < root.childCount; a++)
        {
            area.Add(a, root.GetChild(a).GetComponent<EdgeCollider2D>());
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
    private void Regenerate(BaseSpawnPointData spawnPointBird, AreaDict areaBirdDict)
    {
        if (spawnPointBird == null)
        {
            return;
        }
        if(areaBird_GroupPoint_Dict == null)
        {
            areaBird_GroupPoint_Dict = new AreaBird_GroupPoint_Dict();
        }
        else
        {
            areaBird_GroupPoint_Dict.Clear();
        }

        // This must come before the loop, because GET_INDEX_IN_AREA tests points against
        // selectedAreaBirdDict.
        selectedAreaBirdDict = areaBirdDict;

        // Each area gets its own list, even an empty one. A position that falls in no area gets
        // index -1 and joins no list. Every position is tested once per area, so the cost is
        // positions times areas.
        foreach (KeyValuePair<int, EdgeCollider2D> area in areaBirdDict)
        {
            Vectors3 vectors = new Vectors3();
            for (int a = 0; a < spawnPointBird.Positions.Count; a++)
            {
                if (GET_INDEX_IN_AREA(spawnPointBird.Positions[a]) == area.Key)
                {
                    vectors.Vector3List.Add(spawnPointBird.Positions[a]);
                }
            }
            areaBird_GroupPoint_Dict.Add(area.Key, vectors);
        }
    }

    #region SET BIRD
    public void AddBird(Animal_Bird bird)
    {
        listBird.Add(bird);
    }
    #endregion

    #region Call Bird
    public void Call_Birds(int _INDEX_POINT_EVENT)
    {
        INDEX_POINT_EVENT = _INDEX_POINT_EVENT;
        for (int a = 0; a < listBird.Count; a++)
        {
            // Each bird receives the same event index.
            listBird[a].START_GO_TO_NEW_POS(INDEX_POINT_EVENT);
        }
    }
    #endregion

    #region API
    /// <summary>
    /// Returns the key of the first area in dictionary order whose outline contains the point, or
    /// -1 when none does.
    /// </summary>
    public int GET_INDEX_IN_AREA(Vector2 point)
    {
        foreach (KeyValuePair<int, EdgeCollider2D> area in selectedAreaBirdDict)
        {
            if (IS_POSITION_IN_AREA(point, area.Value.points))
            {
                return area.Key;
            }
        }
        return -1;
    }
    /// <summary>
    /// A linear scan by key that returns null when the key is absent.
    /// </summary>
    public EdgeCollider2D GET_AREA_BY_INDEX(int index)
    {
        foreach (KeyValuePair<int, EdgeCollider2D> area in selectedAreaBirdDict)
        {
            if (index == area.Key)
                return area.Value;
        }
        return null;
    }
    /// <summary>
    /// Even-odd ray test: each edge that crosses the horizontal line through the point, to the
    /// right of it, flips the result. For the square (0,0),(2,0),(2,2),(0,2) and the point (1,1),
    /// only the edge from (2,0) to (2,2) flips the result, so the point counts as inside.
    /// </summary>
    public bool IS_POSITION_IN_AREA(Vector2 point, Vector2[] polygon)
    {
        int pointCount = polygon.Length, i = 0;
        bool inside = false;
        float pointX = point.x;
        float pointY = point.y;
        // Starting from the last vertex closes the polygon, so the first edge runs from the last
        // vertex to vertex 0.
        Vector2 lastPoint = polygon[pointCount - 1];
        float startX, startY, endX = lastPoint.x;
        float endY = lastPoint.y;
        while (i < pointCount)
        {
            startX = endX; startY = endY;
            Vector2 point2 = polygon[i++];
            endX = point2.x; endY = point2.y;
            // The division runs only when one end is above the point and the other is not, so
            // startY minus endY is never zero there.
            inside ^= (endY > pointY ^ startY > pointY) && (pointX - endX < (pointY - endY) * (startX - endX) / (startY - endY));
        }
        return inside;
    }
    /// <summary>
    /// Picks a random stored spawn point of the given area. It returns the zero vector when the key
    /// is absent or the area's list is empty, because indexing an empty list throws and the catch
    /// leaves pos unchanged.
    /// </summary>
    public Vector3 GET_RANDOM_POSITION_IN_AREA(int currentIndex)
    {
        Vector3 pos = new Vector3();
        foreach (KeyValuePair<int, Vectors3> area in areaBird_GroupPoint_Dict)
        {
            if (area.Key == currentIndex)
            {
                try
                {
                    pos = area.Value.Vector3List[Random.Range(0, area.Value.Vector3List.Count)];
                    break;
                }
                catch (System.Exception)
                {
                    break;
                }
            }
        }

        return pos;
    }
    /// <summary>
    /// Picks a random area that differs from indexArea and writes it back through the ref. It
    /// assumes keys 0 to count minus 1, as Inits creates them. With 5 areas, indexArea 2 and a roll
    /// of 2, the choice becomes 0. With a roll of 0 that matches indexArea 0, it redraws from 1 up
    /// to count minus 2.
    /// </summary>
    public Vector3 GET_RANDOM_POSITION(ref int indexArea)
    {
        int countElement = areaBirdDictCity.Count;
        int randArea = Random.Range(0, countElement);
        if (randArea == indexArea)
        {
            if (randArea == 0 || randArea == countElement - 1)
            {
                randArea = Random.Range(1, countElement - 1);
            }
            else
            {
                randArea = 0;
            }
        }
        indexArea = randArea;
        return areaBird_GroupPoint_Dict[randArea].Vector3List[Random.Range(0, areaBird_GroupPoint_Dict[randArea].Vector3List.Count)];
    }
    /// <summary>
    /// Returns a random area key other than currentIndex, or 0 when there is no other key.
    /// </summary>
    public int GET_ANOTHER_INDEX(int currentIndex)
    {
        List<int> areaList = new List<int>();
        foreach (KeyValuePair<int, Vectors3> area in areaBird_GroupPoint_Dict)
        {
            if (currentIndex != area.Key)
            {
                areaList.Add(area.Key);
            }
        }
        if (areaList.Count == 0)
        {
            return 0;
        }
        return areaList[Random.Range(0, areaList.Count)];
    }
    #endregion
}
