/*
 * Tracks which NPC holds each bed in two separate bed sets, the camp beds and the Matheo clinic
 * beds. For each set it keeps the bed objects taken from a CampTentPool and a parallel list of
 * CampBedData records, each pairing a bed object with the NPC assigned to it. SET must run first,
 * because every other method reads the bed lists; it then calls RESET, which frees every bed. The
 * "empty bed" methods reserve a record for an NPC and return that bed's sleep position. The remove
 * methods free both the bed object's occupant and the record, and SaveData and LoadData move the
 * record lists to and from the save object.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CampTentManager
{
    /// <summary>
    /// Bed objects from the pool. Once RESET or LoadData has run, index i here lines up with record
    /// i in campBedList.
    /// </summary>
    private static List<CampBedObject> campBedObjectList;
    private static List<CampBedData> campBedList;

    /// <summary>
    /// The second bed set, kept in the same paired form as the camp beds and used only by the
    /// Matheo clinic methods.
    /// </summary>
    private static List<CampBedObject> matheoBedObjectList;
    private static List<CampBedData> matheoBedList;

    /// <summary>
    /// The freshly created lists are replaced at once, so both fields end up referring to the
    /// pool's own lists, not copies. Bed order in the pool therefore fixes record order here.
    /// </summary>
    public static void SET(CampTentPool campTentPool)
    {
        campBedObjectList = new List<CampBedObject>();
        campBedObjectList = campTentPool.campBedObjectList;
        matheoBedObjectList = new List<CampBedObject>();
        matheoBedObjectList = campTentPool.matheoBedObjectList;
        RESET();
    }

    public static void RESET()
    {
        // Occupants are cleared first so that the bed objects and the rebuilt records agree that
        // every bed is free.
        foreach (CampBedObject _bedObject in campBedObjectList)
        {
            _bedObject.GetNpcOnBed = null;
        }

        // After SaveData or LoadData this list is the same object the save holds, so Clear also
        // empties the save's list.
        if (campBedList == null)
        {
            campBedList = new List<CampBedData>();
        }
        else
        {
            campBedList.Clear();
        }

        // Builds one NONE record per bed, in bed order. For example, three beds give records 0 to
        // 2, all free.
        foreach (CampBedObject _bedObject in campBedObjectList)
        {
            CampBedData _data = new CampBedData();
            _data.campBedObject = _bedObject;
            _data.sickNPC = NPCEnum.NpcID.NONE;
            
            campBedList.Add(_data);
        }

        foreach (CampBedObject _bedObject in matheoBedObjectList)
        {
            _bedObject.GetNpcOnBed = null;
        }

        if (matheoBedList == null)
        {
            matheoBedList = new List<CampBedData>();
        }
        else
        {
            matheoBedList.Clear();
        }

        foreach (CampBedObject _bedObject in matheoBedObjectList)
        {
            CampBedData _data = new CampBedData();
            _data.campBedObject = _bedObject;
            _data.sickNPC = NPCEnum.NpcID.NONE;

            matheoBedList.Add(_data);
        }

        ShowCountdown(false);
    }    

    /// <summary>
    /// Only references are stored, so later changes to any record also show in the save object
    /// until it is written out.
    /// </summary>
    public static void SaveData()
    {
        SaveSystemManager.saveObject.campBedList = campBedList;
        SaveSystemManager.saveObject.matheoBedList = matheoBedList;
    }

    /// <summary>
    /// The saved lists become the live lists themselves rather than being copied.
    /// </summary>
    public static void LoadData(SaveObject save)
    {
        campBedList = save.campBedList;
        // An empty saved list is filled with one free record per bed, the same way RESET builds
        // it.
        if (campBedList.Count == 0)
        {
            foreach (CampBedObject _bedObject in campBedObjectList)
            {
                CampBedData _data = new CampBedData();
                _data.campBedObject = _bedObject;
                _data.sickNPC = NPCEnum.NpcID.NONE;

                campBedList.Add(_data);
            }
        }
        else
        {
            // Otherwise record i is rebound to the current bed object i. This needs at least as
            // many saved records as beds; records past the bed count keep their loaded bed object.
            for (int i = 0; i < campBedObjectList.Count; i++)
            {
                campBedList[i].campBedObject = campBedObjectList[i];
            }
        }

        matheoBedList = save.matheoBedList;
        if (matheoBedList.Count == 0)
        {
            foreach (CampBedObject _bedObject in matheoBedObjectList)
            {
                CampBedData _data = new CampBedData();
                _data.campBedObject = _bedObject;
                _data.sickNPC = NPCEnum.NpcID.NONE;

                matheoBedList.Add(_data);
            }
        }
        else
        {
            for (int i = 0; i < matheoBedObjectList.Count; i++)
            {
                matheoBedList[i].campBedObject = matheoBedObjectList[i];
            }
        }
    }

    /// <summary>
    /// Frees the first camp bed whose occupant has this ID and, separately, the first record
    /// reserved for it. Either loop can match without the other, and the Matheo set is not touched.
    /// </summary>
    public static void Remove(NPCEnum.NpcID npcID)
    {
        foreach (CampBedObject _bedObject in campBedObjectList)
        {
            if (_bedObject.GetNpcOnBed == null)
            {
                continue;
            }

            if (_bedObject.GetNpcOnBed.GetNpcID == npcID)
            {
                _bedObject.GetNpcOnBed = null;
                break;
            }
        }

        foreach (CampBedData _data in campBedList)
        {
            if (_data.sickNPC == npcID)
            {
                _data.sickNPC = NPCEnum.NpcID.NONE;
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing while the clinic level is 0. Otherwise it shows or hides the countdown only on
    /// occupied camp beds; empty beds and Matheo beds are left as they are.
    /// </summary>
    public static void ShowCountdown(bool isShow)
    {
        if (ChemistUpgradeManager.GET_CLINIC_LEVEL == 0)
        {
            return;
        }

        for (int i = 0; i < campBedObjectList.Count; i++)
        {
            if (campBedObjectList[i].GetNpcOnBed == null)
            {
                continue;
            }

            campBedObjectList[i].CountdownContainer.SetActive(isShow);
        }
    }

    /// <summary>
    /// Linear search by occupant ID over the camp beds, returning null when no bed holds that NPC.
    /// </summary>
    public static CampBedObject GetBed(NPCEnum.NpcID npcID)
    {
        for (int i = 0; i < campBedObjectList.Count; i++)
        {
            if (campBedObjectList[i].GetNpcOnBed == null)
            {
                continue;
            }

            if (campBedObjectList[i].GetNpcOnBed.GetNpcID == npcID)
            {
                return campBedObjectList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// If the NPC already has a record, returns that bed's position without changing anything.
    /// Otherwise it claims the first free record. For example, records [A, NONE, NONE] and a
    /// request for B set record 1 to B and return bed 1's position. Only the record is reserved,
    /// not the bed object's occupant. When no record is free, the result is Vector3.zero.
    /// </summary>
    public static Vector3 GetEmptyBed(NPCEnum.NpcID npc)
    {
        int exist = campBedList.FindIndex(x => x.sickNPC == npc);
        if (exist == -1)
        {
            int index = campBedList.FindIndex(x => x.sickNPC == NPCEnum.NpcID.NONE);
            if (index == -1)
            {
                return Vector3.zero;
            }

            campBedList[index].sickNPC = npc;
            return campBedList[index].campBedObject.GetSleepPosition;
        }
        return campBedList[exist].campBedObject.GetSleepPosition;
    }

    /// <summary>
    /// Same search as GetBed, over the Matheo clinic beds.
    /// </summary>
    public static CampBedObject GetMatheoClinicBed(NPCEnum.NpcID npcID)
    {
        for (int i = 0; i < matheoBedObjectList.Count; i++)
        {
            if (matheoBedObjectList[i].GetNpcOnBed == null)
            {
                continue;
            }

            if (matheoBedObjectList[i].GetNpcOnBed.GetNpcID == npcID)
            {
                return matheoBedObjectList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same reserve-or-reuse rule as GetEmptyBed, applied to the Matheo records, with Vector3.zero
    /// when all are taken.
    /// </summary>
    public static Vector3 GetMatheoClinicEmptyBed(NPCEnum.NpcID npc)
    {
        int exist = matheoBedList.FindIndex(x => x.sickNPC == npc);
        if (exist == -1)
        {
            int index = matheoBedList.FindIndex(x => x.sickNPC == NPCEnum.NpcID.NONE);
            if (index == -1)
            {
                return Vector3.zero;
            }

            matheoBedList[index].sickNPC = npc;
            return matheoBedList[index].campBedObject.GetSleepPosition;
        }
        return matheoBedList[exist].campBedObject.GetSleepPosition;
    }

    /// <summary>
    /// Same as Remove, for the Matheo clinic beds and records.
    /// </summary>
    public static void RemoveFromMatheoClinic(NPCEnum.NpcID npcID)
    {
        foreach (CampBedObject _bedObject in matheoBedObjectList)
        {
            if (_bedObject.GetNpcOnBed == null)
            {
                continue;
            }

            if (_bedObject.GetNpcOnBed.GetNpcID == npcID)
            {
                _bedObject.GetNpcOnBed = null;
                break;
            }
        }

        foreach (CampBedData _data in matheoBedList)
        {
            if (_data.sickNPC == npcID)
            {
                _data.sickNPC = NPCEnum.NpcID.NONE;
                break;
            }
        }
    }
}
