/*
 * Stores an object name and resolves it with GameObject.Find on first access, caching the result.
 * While the lookup finds nothing, every access searches again.
 */
using UnityEngine;

[System.Serializable]
public class GuidReference
{
    [SerializeField] private string cachedName;

    private GameObject cachedReference;

    public GameObject gameObject
    {
        get
        {
            if (cachedReference == null && !string.IsNullOrEmpty(cachedName))
            {
                cachedReference = GameObject.Find(cachedName);
            }
            return cachedReference;
        }
    }
}
