/*
 * Loads the reputation settings asset and uses it to activate milestone events and supply trust
 * tuning values. INIT must run before any other member, because all of them read the loaded asset.
 */
using UnityEngine;

public class ReputationManager
{
    private static ReputationSetting reputationSetting;

    public static void INIT()
    {
        reputationSetting = Resources.Load<ReputationSetting>("Settings/REPUTATION_SETTING");
    }

    public static void REFRESH_MILESTONES_EVENT(int _fpProgression)
    {
        // Activates the event of every milestone whose point is at or below the progression, on
        // every call. With milestones at 30 and 60 and a progression of 50, only the first
        // milestone's event is activated.
        for (int i = 0; i < reputationSetting.REPUTATION_PROGRESS_LIST.Count; i++)
        {
            ReputationProgressData _data = reputationSetting.REPUTATION_PROGRESS_LIST[i];

            if (_fpProgression >= _data.point)
            {
                ChemistEventManager.ACTIVATE_EVENT(_data.GetEventID);
            }
        }
    }

    public static int MAX_TRUST_LEVEL { get { return reputationSetting.MAX_TRUST_LEVEL; } }
    public static int NPC_CURE_TRUST_REWARD { get { return reputationSetting.NPC_CURE_TRUST_REWARD; } }
    public static int NPC_SICK_TRUST_PENALTY { get { return reputationSetting.NPC_SICK_TRUST_PENALTY; } }
    public static int TRUST_PENALTY_IN_DAY { get { return reputationSetting.TRUST_PENALTY_IN_DAY; } }
}
