/*
 * Component with empty Start and Update methods; it holds no fields and performs no work.
 */
using UnityEngine;

public class DogieData : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
