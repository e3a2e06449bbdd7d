/*
 * Per-NPC depth values chosen by animation. GetLayerValue returns the depth configured for an NPC
 * and animation pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NPC_LAYER_SETTING", menuName = "Chemist/Settings/NPC Layer Setting")]
public class NPCLayerSetting : ScriptableObject
{
    public List<NPCLayerComponent> npcLayers;
    public float GetLayerValue(NPCEnum.NpcID npcID, GlobalEnum.TypeAnimation anim)
    {
        // Takes the first entry whose npcID matches and whose animList contains anim. Later
        // duplicates are ignored, and no match gives 0.
        NPCLayerComponent temp = npcLayers.Find(x => x.npcID == npcID && x.animList.Contains(anim));
        if (temp != null)
        {
            return temp.depth;
        }
        else
        {
            return 0.0f;
        }
    }
}
