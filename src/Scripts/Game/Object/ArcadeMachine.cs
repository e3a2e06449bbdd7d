using QuestEnum;
using CollectibleEnum;
using AudioEnum;
using NPCEnum;
using InteriorEnum;
using UnityEngine;
using Cinemachine;
using I2.Loc;
using TMPro;


public class ArcadeMachineObject : ChairObject
{
}
