/*
 * Keeps one persistent object that runs coroutines for callers without their own MonoBehaviour.
 * Instance creates it on first use, and Awake destroys any duplicates.
 */
using System.Collections;
using UnityEngine;

public class Chemist_Audio_Listener : MonoBehaviour
{
    private static Chemist_Audio_Listener instance;

    public static Chemist_Audio_Listener Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject _listener = new GameObject("CHEMIST_AUDIO_LISTENER");
                instance = _listener.AddComponent<Chemist_Audio_Listener>();
                // Survives scene loads, so a scene change does not stop the coroutines it is
                // running.
                DontDestroyOnLoad(_listener);
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void START_COROUTINE(IEnumerator _routine)
    {
        StartCoroutine(_routine);
    }

    /// <summary>
    /// StopCoroutine given an IEnumerator stops only a routine started with that same enumerator
    /// instance.
    /// </summary>
    public void STOP_COROUTINE(IEnumerator _routine)
    {
        StopCoroutine(_routine);
    }
}
