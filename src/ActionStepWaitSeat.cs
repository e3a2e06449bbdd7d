/*
 * Adds no members, so it behaves exactly like the base step.
 */
using UnityEngine;

public class ActionStepWaitSeat : ActionStep
{
}
