/*
 * An NPC subtype that only adds a serialized prolog plan field.
 */
using UnityEngine;

public class Forrest : NPC
{
    [SerializeField]
    NPCPlan prologPlan;
}
