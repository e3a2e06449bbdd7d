/*
 * On Awake, keeps its GameObject alive across scene loads.
 */
using UnityEngine;

public class GlobalLightHelper : MonoBehaviour
{
    private void Awake() 
    {
        DontDestroyOnLoad(this);
    }
}
