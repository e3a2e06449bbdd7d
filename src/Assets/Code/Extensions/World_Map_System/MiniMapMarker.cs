/*
 * Base marker type: the GameObject's name serves as its ID, and the active setter switches the
 * whole object on or off.
 */
using UnityEngine;

public class MiniMapMarker : MonoBehaviour
{
    private string markerID;
    public string GetMarkerID { get { return gameObject.name; } }
    public bool active
    {
        set
        {
            gameObject.SetActive(value);
        }
    }
}
