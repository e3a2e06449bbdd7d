/*
 * Pairs a camp bed object with an NPC ID. Clone copies both fields from another instance.
 */
using UnityEngine;

[System.Serializable]
public class CampBedData
{
    public CampBedObject campBedObject;
    public NPCEnum.NpcID sickNPC;

    public void Clone(CampBedData c)
    {
        campBedObject = c.campBedObject;
        sickNPC = c.sickNPC;
    }
}
