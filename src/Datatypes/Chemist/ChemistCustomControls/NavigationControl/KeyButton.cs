/*
 * A key holding one character string and a reference to the scene's KeyboardSystem.
 */
using UnityEngine;
using TMPro;

public class KeyButtons : MonoBehaviour
{
    public string charValue;
    public KeyboardSystem keyboardSystem;

    void Start()
    {
        // An empty charValue falls back to the GameObject's name.
        if (charValue == string.Empty)
        {
            charValue = gameObject.name;
        }
        keyboardSystem = (KeyboardSystem)FindObjectOfType(typeof(KeyboardSystem));
    }

    void OnMouseDown()
    {
    }
}
