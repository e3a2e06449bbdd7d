/*
 * Keeps a pool of bar UI objects split into an unused and a used list, creating totalPooling
 * copies of the BarUI-Prefab up front and one more whenever a spawn finds the unused list empty.
 * SpawnBar moves a bar from unused to used and links it both ways with its parent: the bar's
 * ConnectedWith, plus SetBarUIObject on an Enemy or ResourcesObject. ResetUnusedObject and
 * ResetAll undo that link, hide the bar and move it back to unused. CreateObjectsPooling must run
 * before any other call, since Init is what creates the two lists.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

public class BarUIPoolingController : PoolingController
{
    List<BarUIObject> unusedBarUI;
    List<BarUIObject> usedBarUI;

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
        // Each new bar is parked hidden under objectsRoot with the unused name and is given this
        // controller, so it can hand itself back later.
        GameObject tempObj = Instantiate(AssetsManager.Instance.GET_OBJECT_BATTLE("BarUI-Prefab"));
        tempObj.name = StaticText.BARUI_NAME_UNUSED;
        tempObj.transform.SetParent(objectsRoot);
        tempObj.SetActive(false);
        tempObj.GetComponent<BarUIObject>().SetController(this);
        unusedBarUI.Add(tempObj.GetComponent<BarUIObject>());
    }

    /// <summary>
    /// Existing lists are cleared rather than replaced, so calling CreateObjectsPooling again stops
    /// tracking every bar made before and builds a fresh set of totalPooling.
    /// </summary>
    protected override void Init()
    {
        if (unusedBarUI == null) unusedBarUI = new List<BarUIObject>();
        else unusedBarUI.Clear();

        if (usedBarUI == null) usedBarUI = new List<BarUIObject>();
        else usedBarUI.Clear();
    }
    public override void ResetUnusedObject(object targetObject)
    {
        for (int i = 0; i < usedBarUI.Count; i++)
        {
            if (usedBarUI[i] == (targetObject as BarUIObject))
            {
                usedBarUI[i].gameObject.name = StaticText.BARUI_NAME_UNUSED;
                usedBarUI[i].gameObject.SetActive(false);
                usedBarUI[i].transform.SetParent(objectsRoot);

                //delete from parrent existing
                GameObject connectedObj = usedBarUI[i].ConnectedWith as GameObject;
                if (connectedObj != null && connectedObj.GetComponent<Enemy>() != null)
                {
                    connectedObj.GetComponent<Enemy>().SetBarUIObject(null);
                }
                else if (connectedObj != null && connectedObj.GetComponent<ResourcesObject>() != null)
                {
                    connectedObj.GetComponent<ResourcesObject>().SetBarUIObject(null);
                }

                unusedBarUI.Add(usedBarUI[i]);
                usedBarUI.RemoveAt(i);
            }
        }
    }

    public override void ResetAll()
    {
        // The used list is emptied once after the loop rather than per item, so indices stay valid
        // while each bar is copied back to unused.
        for (int i = 0; i < usedBarUI.Count; i++)
        {
            usedBarUI[i].gameObject.name = StaticText.BARUI_NAME_UNUSED;
            usedBarUI[i].gameObject.SetActive(false);

            //delete from parrent existing
            GameObject connectedObj = usedBarUI[i].ConnectedWith as GameObject;
            if (connectedObj != null && connectedObj.GetComponent<Enemy>() != null)
            {
                connectedObj.GetComponent<Enemy>().SetBarUIObject(null);
            }
            else if (connectedObj != null && connectedObj.GetComponent<ResourcesObject>() != null)
            {
                connectedObj.GetComponent<ResourcesObject>().SetBarUIObject(null);
            }

            unusedBarUI.Add(usedBarUI[i]);
        }

        usedBarUI.Clear();
    }

    public bool SpawnBar(GameObject parrent, float currentAmountBar, float reduceAmount, Vector3 offset, float newDur = 0.5f)
    {
        //prevention same object spawn
        for (int j = 0; j < usedBarUI.Count; j++)
        {
            // A parent that already holds a bar is matched by its instance ID, and that bar is
            // reinitialised with the new values instead of a second bar being taken.
            if (usedBarUI[j].IdObject == parrent.GetInstanceID())
            {
                usedBarUI[j].INIT(parrent, currentAmountBar, reduceAmount, offset, newDur);
                return true;
            }
        }

        //Create Object
        if (unusedBarUI.Count == 0)
        {
            CreateNew();
        }

        // The body runs at most once and takes the first unused bar; the check above guarantees at
        // least one exists.
        for (int i = 0; i < unusedBarUI.Count; i++)
        {
            unusedBarUI[i].INIT(parrent, currentAmountBar, reduceAmount, offset, newDur);
            unusedBarUI[i].name = StaticText.BARUI_NAME_USED + (parrent.name).ToString();
            unusedBarUI[i].gameObject.SetActive(true);

            //beri status si parrent apakah punya existing UI yg controll
            unusedBarUI[i].ConnectedWith = parrent;
            // Enemy wins over ResourcesObject when the parent has both; a parent with neither only
            // gets the bar's ConnectedWith link.
            if(parrent.GetComponent<Enemy>() != null)
            {                
                parrent.GetComponent<Enemy>().SetBarUIObject(unusedBarUI[i]);
            }
            else if(parrent.GetComponent<ResourcesObject>() != null)
            {
                parrent.GetComponent<ResourcesObject>().SetBarUIObject(unusedBarUI[i]);
            }

            //exchange
            usedBarUI.Add(unusedBarUI[i]);
            unusedBarUI.Remove(unusedBarUI[i]);
            return true;
        }

        return false;
    }
}
