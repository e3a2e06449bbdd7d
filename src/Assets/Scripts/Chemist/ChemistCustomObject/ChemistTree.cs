/*
 * Sets a tree's depth once in Start. Normally z is posZOverride plus local y over 1000, so y 300
 * gives -519.7; with dontOverride, z is local y over 10.
 */
using UnityEngine;

public class ChemistTree : MonoBehaviour
{
    public float posZOverride = -520;
    public bool dontOverride;
    void Start()
    {
        if (dontOverride)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y / 10);
            return;
        }
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, posZOverride + (transform.localPosition.y / 1000));
    }
}
