/*
 * An empty MonoBehaviour with no fields or logic.
 */
using UnityEngine;


public class DiagnoseMedicalRecord : MonoBehaviour
{
    
}
