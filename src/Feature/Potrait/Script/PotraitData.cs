/*
 * Base portrait asset holding position, scale, dimension and sprite. GetID returns a single space
 * unless a subclass overrides it.
 */
using UnityEngine;

[System.Serializable]
public class PotraitData : ScriptableObject
{
    public Vector2 position;
    public Vector2 scale;
    public Vector2 dimension;
    public Sprite sprite;
    public virtual string GetID { get { return " "; } }
}
