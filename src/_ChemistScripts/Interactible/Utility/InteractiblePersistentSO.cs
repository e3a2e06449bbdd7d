/*
 * Empty ScriptableObject type that can be created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InteractibleSO", menuName = "Temp/Interactible SO")]
public class InteractiblePersistentSO : ScriptableObject
{
}
