/*
 * Base asset for dog behaviours: DogieAct performs it and OnEnterAction prepares it.
 */
using UnityEngine;

public abstract class DogieAction : ScriptableObject
{
    public abstract void DogieAct(DogieStateController controller);
    public abstract void OnEnterAction(DogieStateController controller);
}
