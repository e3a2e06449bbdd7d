/*
 * Holds the two bed object lists, set in the Inspector, that CampTentManager.SET takes as its camp
 * and Matheo beds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampTentPool : MonoBehaviour
{
    public List<CampBedObject> campBedObjectList;

    public List<CampBedObject> matheoBedObjectList;
}
