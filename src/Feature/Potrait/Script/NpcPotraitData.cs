/*
 * Portrait data for an NPC whose ID comes from the asset name, not from the npcID field.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "New NPC Potrait Data", menuName = "Chemist/Potrait Data/NPC Potrait Data")]
public class NpcPotraitData : PotraitData
{
    [HideInInspector]
	public NPCEnum.NpcID npcID;
	public override string GetID { get { return this.name; } }
}
