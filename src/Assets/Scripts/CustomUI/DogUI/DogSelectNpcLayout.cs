/*
 * A vertical list with one row per active NPC, rebuilt at init from NPCManager's list. GetNpcID
 * maps a row index back to its NPC.
 */
using System.Collections.Generic;
using UnityEngine;

public class DogSelectNpcLayout : ChemistGridUILayout
{
    private List<NPCEnum.NpcID> npcIDList;


    public override void InitChemistCustomLayout()
    {
        base.InitChemistCustomLayout();
        npcIDList = NPCManager.GET_ACTIVE_NPC_LIST;

        ClearButtons();
        row = npcIDList.Count;
        CreateButtons();
    }

    public NPCEnum.NpcID GetNpcID(int _listID)
    {
        return npcIDList[_listID];
    }
}
