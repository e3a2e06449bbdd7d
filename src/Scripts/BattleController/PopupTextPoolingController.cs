/*
 * Pools popup text objects in an unused and a used list, creating totalPooling copies of
 * PopupText-Prefab once CreateObjectsPooling has built the lists through Init. Each object is
 * parked hidden under objectsRoot and given this controller, and ResetUnusedObject or ResetAll
 * return used objects by renaming, hiding and moving them to the unused list.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

public class PopupTextPoolingController : PoolingController
{
    List<PopupTextObject> unusedPopupText;
    List<PopupTextObject> usedPopupText;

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
        GameObject tempObj = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("PopupText-Prefab"));
        tempObj.name = StaticText.POPUPTEXT_NAME_UNUSED;
        tempObj.transform.SetParent(objectsRoot);
        tempObj.SetActive(false);
        tempObj.GetComponent<PopupTextObject>().SetController(this);
        unusedPopupText.Add(tempObj.GetComponent<PopupTextObject>());
    }

    /// <summary>
    /// Clearing rather than replacing the lists means a second CreateObjectsPooling stops tracking
    /// every object made before and starts a fresh set of totalPooling.
    /// </summary>
    protected override void Init()
    {
        if (unusedPopupText == null) unusedPopupText = new List<PopupTextObject>();
        else unusedPopupText.Clear();

        if (usedPopupText == null) usedPopupText = new List<PopupTextObject>();
        else usedPopupText.Clear();
    }
    public override void ResetUnusedObject(object targetObject)
    {
        for (int i = 0; i < usedPopupText.Count; i++)
        {
            if (usedPopupText[i] == (targetObject as PopupTextObject))
            {
                usedPopupText[i].gameObject.name = StaticText.POPUPTEXT_NAME_UNUSED;
                usedPopupText[i].gameObject.SetActive(false);
                usedPopupText[i].transform.SetParent(objectsRoot);
                unusedPopupText.Add(usedPopupText[i]);
                usedPopupText.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The used list is emptied only after the loop, so indices stay valid while each object is
    /// copied to unused.
    /// </summary>
    public override void ResetAll()
    {
        for (int i = 0; i < usedPopupText.Count; i++)
        {
            usedPopupText[i].gameObject.name = StaticText.POPUPTEXT_NAME_UNUSED;
            usedPopupText[i].gameObject.SetActive(false);
            unusedPopupText.Add(usedPopupText[i]);
        }

        usedPopupText.Clear();
    }

    public bool SpawnPopUp(string value, Vector3 spawnPos, Vector3 customOffset, Color color){
        return false;
    }
}
