/*
 * Abstract asset for a spawn condition that subclasses evaluate through IsFullfiled.
 */
using UnityEngine;

public abstract class BaseSpawnPointParam : ScriptableObject
{
    public abstract bool IsFullfiled();
}
