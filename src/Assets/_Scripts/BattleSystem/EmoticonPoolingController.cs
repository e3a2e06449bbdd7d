/*
 * Pools emoticon objects in an unused and a used list, creating totalPooling copies of
 * EmoticonPrefab when the pool is built and one more whenever Spawn finds none free. Spawn looks
 * up the emoticon's data by id, attaches an object to a parent transform and moves it to the used
 * list. UPDATE then ticks every used emoticon each frame unless the inherited pause flag is set.
 * Objects come back one at a time through ResetUnusedObject or all together through ResetAll, and
 * StopEmoticon lets callers end one playing emoticon by id and parent.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using GlobalEnum;
using UnityEngine;

public class EmoticonPoolingController : PoolingController, IUpdate
{
    List<EmoticonObject> unusedPopupEmot;
    List<EmoticonObject> usedPopupEmot;

    public override void CreateObjectsPooling()
    {
        Init();

        for (int i = 0; i < totalPooling; i++)
        {
            CreateNew();
        }
    }

    void CreateNew()
    {
        GameObject tempObj = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("EmoticonPrefab"));
        tempObj.name = StaticText.POPUPEMOT_NAME_UNUSED;
        tempObj.transform.SetParent(objectsRoot);
        tempObj.SetActive(false);
        tempObj.GetComponent<EmoticonObject>().SetController(this);
        unusedPopupEmot.Add(tempObj.GetComponent<EmoticonObject>());
    }

    protected override void Init()
    {
        if (unusedPopupEmot == null) unusedPopupEmot = new List<EmoticonObject>();
        else unusedPopupEmot.Clear();

        if (usedPopupEmot == null) usedPopupEmot = new List<EmoticonObject>();
        else usedPopupEmot.Clear();
    }
    public override void ResetUnusedObject(object targetObject)
    {
        for (int i = 0; i < usedPopupEmot.Count; i++)
        {
            if (usedPopupEmot[i] == (targetObject as EmoticonObject))
            {
                usedPopupEmot[i].gameObject.name = StaticText.POPUPEMOT_NAME_UNUSED;
                usedPopupEmot[i].gameObject.SetActive(false);
                usedPopupEmot[i].transform.SetParent(objectsRoot);
                unusedPopupEmot.Add(usedPopupEmot[i]);
                usedPopupEmot.RemoveAt(i);
            }
        }
    }

    public override void ResetAll()
    {
        for (int i = 0; i < usedPopupEmot.Count; i++)
        {
            usedPopupEmot[i].gameObject.name = StaticText.POPUPEMOT_NAME_UNUSED;
            usedPopupEmot[i].gameObject.SetActive(false);
            unusedPopupEmot.Add(usedPopupEmot[i]);
        }

        usedPopupEmot.Clear();
    }

    public void UPDATE()
    {
        if(isPauseUpdate)
            return;

        //Animate each emoticon and Manage it's position above the parrent
        for (int i = 0; i < usedPopupEmot.Count; i++)
        {
            usedPopupEmot[i].UPDATE();
        }
    }

    /// <summary>
    /// Builds a fresh list on each read, with one entry per used emoticon, so the same id can
    /// appear several times.
    /// </summary>
    public List<EmoticonIDEnum> UsedEmotListID
    {
        get{
            List<EmoticonIDEnum> tempList = new List<EmoticonIDEnum>();

            for (int i = 0; i < usedPopupEmot.Count; i++)
            {
                tempList.Add(usedPopupEmot[i].Data.id);
            }

            return tempList;
        }
    }
    public bool Spawn(EmoticonIDEnum id, Transform parrent, Vector3 offset = default, int totalLoop = 1, bool isFlip = false)
    {
        //Create Object
        if (unusedPopupEmot.Count == 0)
        {
            CreateNew();
        }

        // The body runs at most once and takes the first free object; the check above guarantees
        // there is one.
        for (int i = 0; i < unusedPopupEmot.Count; i++)
        {
            unusedPopupEmot[i].INIT(GetEmoticonData(id), parrent, offset, totalLoop, isFlip);
            unusedPopupEmot[i].gameObject.name = StaticText.POPUPEMOT_NAME_USED + (parrent.name).ToString();
            unusedPopupEmot[i].gameObject.SetActive(true);

            //exchange
            usedPopupEmot.Add(unusedPopupEmot[i]);
            unusedPopupEmot.Remove(unusedPopupEmot[i]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear search of the asset manager's emoticon data: the first entry with a matching id wins,
    /// and null is returned when none matches.
    /// </summary>
    public EmoticonData GetEmoticonData(EmoticonIDEnum id)
    {
        EmoticonData dataEmoticon = null;

        for (int i = 0; i < AssetsManager.Instance.emoticonDataPool.Count; i++)
        {
            if(AssetsManager.Instance.emoticonDataPool[i].id == id)
            {
                dataEmoticon = AssetsManager.Instance.emoticonDataPool[i];
                break;
            }
        }

        return dataEmoticon;
    }

    public void StopEmoticon(EmoticonIDEnum id, Transform parrent)
    {
        for (int i = 0; i < usedPopupEmot.Count; i++)
        {
            // Only the first playing emoticon with this id on this parent is stopped, and it is
            // not moved back to the unused list here.
            if (usedPopupEmot[i].IsPlay && usedPopupEmot[i].Data.id == id && usedPopupEmot[i].CurrentParrent == parrent)
            {
                usedPopupEmot[i].STOP();
                return;
            }
        }
    }
}
