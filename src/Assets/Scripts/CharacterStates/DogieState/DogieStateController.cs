/*
 * Holds the current DogieState and runs it on each UPDATE. TransitionToState switches state
 * objects and calls OnEnterState only when the new state differs from the current one. A separate
 * DOGIE_STATE enum value is set to NORMAL by INIT and changed through CHANGE_STATE, and its
 * changes do not move currentDogieState.
 */
using UnityEngine;
using DOGIE_ENUM;

public class DogieStateController : MonoBehaviour
{
    public DogieState currentDogieState;
    public DogieState remainDogieState;
    public DogieManager dogieManager;

    [SerializeField] DOGIE_STATE state;

    public void INIT(DogieManager _manager)
    {
        dogieManager = _manager;
        state = DOGIE_STATE.NORMAL;
    }

    public void UPDATE()
    {
        currentDogieState.UpdateStates(this);
    }

    /// <summary>
    /// Passing the state that is already current does nothing, so OnEnterState is not run twice.
    /// </summary>
    public void TransitionToState(DogieState nextState)
    {
        if(nextState != currentDogieState)
        {
            currentDogieState = nextState;
            currentDogieState.OnEnterState(this);
        }
    }

    public void CHANGE_STATE(DOGIE_STATE _state)
    {
        if(state != _state)
        {
            state = _state;
        }
    }

    public DOGIE_STATE STATE  {get {return state;}}
}
