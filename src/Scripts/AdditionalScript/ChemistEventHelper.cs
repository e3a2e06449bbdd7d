/*
 * On Awake, gathers every EventTriggerObject under this object, inactive ones included, before
 * passing itself to ChemistEventManager.INIT.
 */
using UnityEngine;

public class ChemistEventHelper : MonoBehaviour
{
    [HideInInspector]
    public EventTriggerObject[] eventTriggerObject;
    public GameObject cameraTrackerObject;
    public GameObject cameraTrackerPlayerObject;

    private void Awake()
    {
        eventTriggerObject = transform.GetComponentsInChildren<EventTriggerObject>(true);

        ChemistEventManager.INIT(this);
    }
}
