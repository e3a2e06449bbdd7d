/*
 * Serializable record that pairs an NPC ID and animation list with a depth.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NPCLayerComponent
{
    public NPCEnum.NpcID npcID;
    public List<GlobalEnum.TypeAnimation> animList;
    public float depth;
}
