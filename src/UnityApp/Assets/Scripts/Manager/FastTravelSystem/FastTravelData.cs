/*
 * Stores a field ID and world position, copied from a dummy on request.
 */
using UnityEngine;

public class FastTravelData
{
    public GlobalEnum.FieldID fieldID;
    public Vector3 position;
    
    public void Clone(FastTravelDummy _dummy)
    {
        fieldID = _dummy.fieldID;
        // Vector3 is a struct, so later moves of the dummy leave this unchanged.
        position = _dummy.transform.position;
    }
}
