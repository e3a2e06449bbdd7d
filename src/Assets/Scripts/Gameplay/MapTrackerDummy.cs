/*
 * Holds a tracker ID string that code sets through Set.
 */
using UnityEngine;

public class MapTrackerDummy : MonoBehaviour
{
    [SerializeField] private string trackerID;

    public void Set(string _trackerID)
    {
        trackerID = _trackerID;
    }
}
