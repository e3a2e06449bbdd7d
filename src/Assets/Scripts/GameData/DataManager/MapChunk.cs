/*
 * Map piece that registers with RegionDataManager on Awake. RefreshLight switches its lights on in
 * evening, night and midnight states and off otherwise. It exposes its world position and a
 * write-only switch for its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapChunk : MonoBehaviour
{
    [SerializeField] private List<GameObject> lightList;

    private void Awake()
    {
        RegionDataManager.REGISTER_MAP_CHUNK(this);
    }

    public void RefreshLight()
    {
        if (lightList == null)
        {
            return;
        }

        TimeEnum.DayState _dayState = TimeManager.GET_CURRENT_DAYSTATE;
        // The three EVENING states, the three NIGHT states and MIDNIGHT light the chunk; null
        // entries in lightList are skipped.
        bool _isLightOn = _dayState == TimeEnum.DayState.EVENING || _dayState == TimeEnum.DayState.EVENING_2
            || _dayState == TimeEnum.DayState.EVENING_3 || _dayState == TimeEnum.DayState.NIGHT
            || _dayState == TimeEnum.DayState.NIGHT_2 || _dayState == TimeEnum.DayState.NIGHT_3
            || _dayState == TimeEnum.DayState.MIDNIGHT;

        for (int i = 0; i < lightList.Count; i++)
        {
            if (lightList[i] != null)
            {
                lightList[i].SetActive(_isLightOn);
            }
        }
    }

    public Vector3 position { get { return transform.position; } }

    public bool active
    {
        set
        {
            gameObject.SetActive(value);
        }
    }
}
