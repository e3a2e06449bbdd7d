/*
 * Behaves exactly as a chair object and adds no members of its own.
 */
using QuestEnum;
using AudioEnum;
using NPCEnum;
using UnityEngine;
using Cinemachine;
using I2.Loc;
using TMPro;


public class ArcadeMachineObject : ChairObject
{
}
