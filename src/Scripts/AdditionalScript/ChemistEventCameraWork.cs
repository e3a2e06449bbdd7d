/*
 * Serializable settings for one camera step in an event: camera type, target position, speed,
 * tracked NPC or object, step index and delay.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ChemistEventCameraWork
{
    public ChemistEventEnum.ChemistEventCameraType eventCameraType;
    public Vector3 eventCameraPos;
    public float eventCameraSpeed;
    public NPCEnum.NpcID eventCameraTrackNPC;
    public GameObject eventCameraTrackOBJ;
    public int eventCameraStepTimeIndex;
    public float eventCameraDelay;
}
