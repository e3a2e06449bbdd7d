/*
 * Asset of tunable time values; the initialisers set the values a newly created asset starts with.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TIME_MANAGER_SETTING", menuName = "Chemist/Settings/Time Manager Setting")]
public class TimeManagerSetting : ScriptableObject
{
    public float hourPerSec = 30f;
    public float wakeUpNormal = 6f;
    public float wakeUpLate = 10f;
    public int passedOutTime = 2;
    public int nightTime = 18;
}
