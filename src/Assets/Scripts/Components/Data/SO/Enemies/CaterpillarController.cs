/*
 * Keeps the ordered segment nails of a caterpillar and a current index starting at -1; Reset
 * empties or creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaterpillarController : MonoBehaviour
{
    public List<CaterpillarNail> nails; 
    public int currentIndex;

    void Start()
    {
        currentIndex = -1;
    }
    public void Reset()
    {
        if (nails == null)
        {
            nails = new List<CaterpillarNail>();
        }
        else
        {
            nails.Clear();
        }
    }
}
