/*
 * Tags a scene object with the field ID that FastTravelLayout copies into each travel entry.
 */
using UnityEngine;

public class FastTravelDummy : MonoBehaviour
{
    public GlobalEnum.FieldID fieldID;
}
