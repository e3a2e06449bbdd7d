/*
 * While isTrackerActive is set, reports this object's position to the region chunk test each
 * frame.
 */
using UnityEngine;

public class CameraEventUpdate : MonoBehaviour
{
    public bool isTrackerActive;

    private void Update()
    {
        if (!isTrackerActive)
        {
            return;
        }

        RegionDataManager.CHUNK_TEST(transform.position);
    }
}
