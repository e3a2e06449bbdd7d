/*
 * Serializable wrapper for one layer index, read-only through LayerIndex and 0 by default.
 */
using UnityEngine;

[System.Serializable]
public class SingleUnityLayer
{
    [SerializeField] private int m_LayerIndex = 0;

    public int LayerIndex { get { return m_LayerIndex; } }
}
