/*
 * A ScriptableObject state for the dog's state machine, holding actions and transitions that a
 * DogieStateController drives. OnEnterState lets every action and every transition's decision
 * prepare for the state. UpdateStates then runs all actions each tick before it evaluates the
 * transitions in array order.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Chemist Animal/DogieAI/State")]
public class DogieState : ScriptableObject
{
    public DogieAction[] dogieActions;
    public DogieTransition[] dogieTransitions;

    public void OnEnterState(DogieStateController controller)
    {
        for (int i = 0; i < dogieActions.Length; i++)
        {
            dogieActions[i].OnEnterAction(controller);
        }
        for (int i = 0; i < dogieTransitions.Length; i++)
        {
            dogieTransitions[i].dogieDecision.OnEnterDecision(controller);
        }
    }

    public void UpdateStates(DogieStateController controller)
    {
        DoActions(controller);
        CheckTransitions(controller);
    }

    private void DoActions(DogieStateController controller)
    {
        for (int i = 0; i < dogieActions.Length; i++)
        {
            dogieActions[i].DogieAct(controller);
        }
    }

    private void CheckTransitions(DogieStateController controller)
    {
        for (int i = 0; i < dogieTransitions.Length; i++)
        {
            // A failed decision still moves the controller to its falseState, and the loop goes
            // on. If the first of two decisions fails and the second succeeds, the controller gets
            // the first falseState and then the second trueState.
            bool decisionSucceded = dogieTransitions[i].dogieDecision.DogieDecide(controller);

            if (decisionSucceded)
            {
                controller.TransitionToState(dogieTransitions[i].trueState);
                return;
            }
            else
            {
                controller.TransitionToState(dogieTransitions[i].falseState);
            }
        }
    }
}
