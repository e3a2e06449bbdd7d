/*
 * Unity component type that declares no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WindowLightTracker : MonoBehaviour
{}
