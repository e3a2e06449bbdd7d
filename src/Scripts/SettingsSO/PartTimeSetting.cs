/*
 * Part-time job values (time, target, reward) and an ordered list of progress events unlocked by
 * point totals.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PART_TIME_SETTING", menuName ="Chemist/Settings/Part Time")]
public class PartTimeSetting : ScriptableObject
{
    public List<ReputationProgressData> PART_TIME_PROGRESS_EVENT = new List<ReputationProgressData>();

    public float TIME = 10;

    public int TARGET = 5;

    public int REWARD = 100;

    /// <summary>
    /// Walks the list in order and returns the first event whose point is at or below _cnt and that
    /// ChemistEventManager does not report as COMPLETED. For example, with points 3 and 6, _cnt 7
    /// and the first event already completed, it returns the second. If no entry qualifies, it
    /// returns NONE.
    /// </summary>
    public ChemistEventEnum.ChemistEventID GetEventID(int _cnt)
    {
        ChemistEventEnum.ChemistEventID temp = ChemistEventEnum.ChemistEventID.NONE;
        for (int i = 0; i < PART_TIME_PROGRESS_EVENT.Count; i++)
        {
            if (_cnt >= PART_TIME_PROGRESS_EVENT[i].point)
            {
                if (ChemistEventManager.GET_EVENT_STATE(PART_TIME_PROGRESS_EVENT[i].GetEventID) != EventState.COMPLETED)
                {
                    temp = PART_TIME_PROGRESS_EVENT[i].GetEventID;
                    break;
                }
            }
        }
        return temp;
    }
}
