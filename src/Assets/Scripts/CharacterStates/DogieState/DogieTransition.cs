/*
 * Serializable holder that links a DogieDecision to a trueState and a falseState.
 */
using System;

[Serializable]
public class DogieTransition
{
    public DogieDecision dogieDecision;
    public DogieState trueState;
    public DogieState falseState;
}
