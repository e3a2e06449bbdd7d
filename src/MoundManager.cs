/*
 * Places pooled mound objects at random positions taken from mound data and tracks which mound is
 * selected. Spawn resets every object and every data entry, then fills the object pool in order
 * with each data entry's positions. Position queries and removals act only on data whose region
 * equals the selected map region. Update forwards a per-frame call to the selected mound only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoundManager : MonoBehaviour
{
    private static MoundManager instance;
    public static MoundManager Instance => instance;

    public List<MoundData> moundDataList;
    public List<MoundObject> moundObjectList;

    public MoundObject selectedMoundObject;

    private void Awake()
    {
        instance = this;
    }
    private void OnDestroy()
    {
        instance = null;
    }
    private void Update()
    {
        if (selectedMoundObject != null)
        {
            selectedMoundObject.UPDATE();
        }
    }
    public void Spawn()
    {
        Reset();
        int index = 0;
        for (int i = 0; i < moundDataList.Count; i++)
        {
            // Pool slots are used in order across all data entries, so moundObjectList needs at
            // least as many objects as the total count of positions.
            List<Vector3> positions = moundDataList[i].GetRandomPositions();
            for (int j = 0; j < positions.Count; j++)
            {
                moundObjectList[index].gameObject.SetActive(true);
                moundObjectList[index].Set(moundDataList[i].itemIDData.GetItemID, moundDataList[i]);
                moundObjectList[index].transform.position = positions[j];
                index++;
            }
        }
    }
    public List<Vector3> GetPositionByRegion()
    {
        List<Vector3> positions = new List<Vector3>();
        for (int i = 0; i < moundDataList.Count; i++)
        {
            if (RegionDataManager.SelectedMapRegion == moundDataList[i].mapRegion)
            {
                // Only data whose mapRegion equals the region selected at call time contributes
                // positions.
                positions.AddRange(moundDataList[i].GetRandomPositions());
            }
        }
        return positions;
    }
    /// <summary>
    /// Removes the first matching position from the selected region's data. It returns true at the
    /// first removal and false if no such data holds the position.
    /// </summary>
    public bool RemovePosition(Vector3 pos)
    {
        for (int i = 0; i < moundDataList.Count; i++)
        {
            if (RegionDataManager.SelectedMapRegion == moundDataList[i].mapRegion)
            {
                if (moundDataList[i].currentPositions.Contains(pos))
                {
                    moundDataList[i].currentPositions.Remove(pos);
                    return true;
                }
            }
        }
        return false;
    }
    public void SetSelectedMound(Vector3 pos)
    {
        for (int i = 0; i < moundObjectList.Count; i++)
        {
            // Vector3 equality in Unity is approximate, so a position only very close to a mound's
            // position still matches; the first such mound wins.
            if (moundObjectList[i].transform.position == pos)
            {
                selectedMoundObject = moundObjectList[i];
                break;
            }
        }
    }
    public void Reset()
    {
        // Clearing the selection first stops Update from forwarding calls to a mound while it is
        // being reset.
        selectedMoundObject = null;
        for (int i = 0; i < moundObjectList.Count; i++)
        {
            moundObjectList[i].Reset();
        }
        for (int i = 0; i < moundDataList.Count; i++)
        {
            moundDataList[i].Reset();
        }
    }
}
