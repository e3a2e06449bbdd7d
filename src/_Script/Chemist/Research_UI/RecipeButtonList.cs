using UnityEngine;
using TMPro;
using InControl;
using UnityEngine.EventSystems;

/// <summary>
/// Both Unity callbacks are empty, so this component adds no runtime behaviour.
/// </summary>
public class RecipeButtonList : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
