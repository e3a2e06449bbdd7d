using UnityEngine;

public class WaypointDebug : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // NPCs are initialised before the day starts, and each frame updates NPCs before time.
        NPCManager.INIT();
        TimeManager.START_NORMAL_DAY();
    }

    // Update is called once per frame
    void Update()
    {
        NPCManager.UPDATE();
        TimeManager.UPDATE();
    }
}
