/*
 * Base asset for dog state checks: DogieDecide returns whether to switch, and OnEnterDecision
 * resets any per-entry state.
 */
using UnityEngine;

public abstract class DogieDecision : ScriptableObject
{
    public abstract bool DogieDecide(DogieStateController controller);
    public abstract void OnEnterDecision(DogieStateController controller);

}
