/*
 * Inspector context menus start the assigned fireflies object with its data at the world origin
 * and stop it by resetting it, tracking the state in hasInit.
 */
using UnityEngine;
using ChemistBattleAI;

public class dummyfireflies : MonoBehaviour
{
    public FirefliesData data;

    public FirefliesObject obj;

    bool hasInit;

    void Awake()
    {
        hasInit = false;
    }

    [ContextMenu("Play")]
    void Play()
    {
        obj.Init(data, Vector3.zero);
        hasInit = true;
    }

    [ContextMenu("Stop")]
    void Stop()
    {
        hasInit = false;
        obj.Reset();
    }
}
