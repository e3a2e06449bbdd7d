/*
 * Asset listing the NPCs that belong to one town area, with a membership check and an area id
 * assigned at runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Town Area Data", menuName = "Chemist/Town Area Data SO")]
public class TownAreaDataSO : ScriptableObject
{
    [SerializeField]
    private List<NPCEnum.NpcID> townAreaNpcList;

    /// <summary>
    /// Not serialized, so the id is not saved with the asset and holds the enum's default until
    /// SetTownID is called.
    /// </summary>
    private TownEnum.TownAreaID townAreaID;

    public bool IsNpcPartOfArea(NPCEnum.NpcID _npcID)
    {
        return townAreaNpcList.Contains(_npcID);
    }

    public void SetTownID(TownEnum.TownAreaID _id)
    {
        townAreaID = _id;
    }

    public List<NPCEnum.NpcID> GetTownAreaNpcList
    {
        get { return townAreaNpcList; }
    }

    public TownEnum.TownAreaID GetTownAreaID
    {
        get { return townAreaID; }
    }
}
