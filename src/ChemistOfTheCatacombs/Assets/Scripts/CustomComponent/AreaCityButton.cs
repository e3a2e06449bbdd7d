/*
 * Empty MonoBehaviour: its Start and Update hooks contain no code.
 */
using UnityEngine;

public class AreaCityButton : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
